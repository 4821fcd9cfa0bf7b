using Microsoft.AspNetCore.Builder;
using PhoneHost;
using System;
using System.Net;
using System.Net.Sockets;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obtaria.Mobile.Tests
{
	/// <summary>
	/// One ShopServer and one app, started the way the README's start command starts them.
	/// </summary>
	public class AppFixture : IDisposable
	{
		readonly WebApplication server;

		public AppFixture()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			string root = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
			listener.Stop();
			server = ShopServer.Program.Create(new[] { "--urls", root });
			server.StartAsync().Wait();
			Environment.SetEnvironmentVariable("SHOP_ROOT", root);
			StartText = Phone.Start();
			StartResources = Application.Current.Resources;
		}

		public string StartText { get; }

		public ResourceDictionary StartResources { get; }

		public void Dispose() => server.StopAsync().Wait();
	}

	[CollectionDefinition("App")]
	public class AppCollection : ICollectionFixture<AppFixture>
	{
	}

	[Collection("App")]
	public abstract class AppTests
	{
		protected AppTests(AppFixture fixture) => Fixture = fixture;

		protected AppFixture Fixture { get; }

		/// <summary>
		/// The ids of the first page of available items in ShopServer's data.
		/// </summary>
		protected static readonly int[] FirstPage = { 1, 2, 3, 4, 6, 7, 8, 9, 10, 11 };

		protected static string Run(string command) => Phone.Run(command);

		protected static T Context<T>() => (T)Phone.CurrentPage.BindingContext;

		/// <summary>
		/// Taps tab N and goes back to its root page.
		/// </summary>
		protected static string Open(int tab)
		{
			string text = Run($"tab {tab}");
			while (Phone.Shell.CurrentItem.CurrentItem.Stack.Count > 1)
				text = Run("back");
			return text;
		}

		/// <summary>
		/// An empty cart, then COUNT pieces of the store's item at INDEX, added from its details.
		/// </summary>
		protected static void FillCart(params (int index, int count)[] picks)
		{
			Open(2);
			Run("do ClearCartCommand");
			foreach (var (index, count) in picks)
			{
				Open(1);
				Run($"do GoToItemCommand {index}");
				Run($"set Count {count}");
				Run("do AddToCartCommand");
			}
			Open(2);
		}
	}
}
