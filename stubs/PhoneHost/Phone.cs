// Stand-in for the phone: it starts the app as the device would, shows the current page as text
// and takes a user's taps and typing as commands, one a line.
using Com.OneSignal;
using Com.OneSignal.Abstractions;
using Obtaria.Mobile;
using Obtaria.Mobile.ViewModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
	public static class Phone
	{
		static readonly StringBuilder transcript = new StringBuilder();
		static int pendingRequests;

		public static App App { get; private set; }

		public static Shell Shell => (Shell)App.MainPage;

		/// <summary>
		/// The page on screen: the top of the current tab's stack, or the tab's root page, made as
		/// the platform makes it.
		/// </summary>
		public static Page CurrentPage
		{
			get
			{
				var section = Shell.CurrentItem.CurrentItem;
				if (section.Stack.Count > 1)
					return section.Stack[section.Stack.Count - 1];
				return ((IShellContentController)section.CurrentItem).GetOrCreateContent();
			}
		}

		public static void Main()
		{
			Start();
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
				Run(line);
		}

		/// <summary>
		/// Sets up the platform, creates and starts the app, and shows its first page.
		/// </summary>
		public static string Start()
		{
			Console.SetOut(new Recorder(Console.Out));
			ActivitySource.AddActivityListener(new ActivityListener
			{
				ShouldListenTo = source => source.Name == "System.Net.Http",
				Sample = (ref ActivityCreationOptions<ActivityContext> options) => ActivitySamplingResult.AllData,
				ActivityStarted = _ => Interlocked.Increment(ref pendingRequests),
				ActivityStopped = _ => Interlocked.Decrement(ref pendingRequests),
			});
			Device.PlatformServices = new PlatformServices();
			Device.SetIdiom(TargetIdiom.Phone);
			DependencyService.Register<ISystemResourcesProvider, SystemResources>();
			MessagingCenter.Subscribe<Page, AlertArguments>(transcript, Page.AlertSignalName, (page, alert) =>
			{
				Console.WriteLine($"alert: {alert.Title}: {alert.Message.Replace(Environment.NewLine, " / ")} [{alert.Cancel}]");
				alert.SetResult(false);
			});
			return Run(() =>
			{
				App = new App();
				App.MainPage.IsPlatformEnabled = true;
				App.SendStart();
			});
		}

		/// <summary>
		/// Runs one command as a user's tap or typing and returns all that it printed.
		/// </summary>
		public static string Run(string command)
		{
			var words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			string arg = words.Length > 1 ? words[1] : "";
			string rest = words.Length > 2 ? words[2] : "";
			switch (words.FirstOrDefault())
			{
				case "show":
					return Run(() => { }, false);
				case "tab":
					return Run(() => ((IShellItemController)Shell.CurrentItem).ProposeSection(Shell.CurrentItem.Items[int.Parse(arg)]));
				case "back":
					return Run(() => Shell.SendBackButtonPressed());
				case "set":
					return Run(() =>
					{
						var property = CurrentPage.BindingContext.GetType().GetProperty(arg);
						property.SetValue(CurrentPage.BindingContext, Convert.ChangeType(rest, property.PropertyType, CultureInfo.InvariantCulture));
					});
				case "do":
					return Run(() =>
					{
						var context = CurrentPage.BindingContext;
						var parameter = rest == "" ? null : Lists(context).First()[int.Parse(rest)];
						((ICommand)context.GetType().GetProperty(arg).GetValue(context)).Execute(parameter);
					});
				case "theme":
					return Run(() =>
					{
						App.SendSleep();
						AppInfo.RequestedTheme = arg == "dark" ? AppTheme.Dark : AppTheme.Light;
						App.SendResume();
					});
				case "notify":
					var data = command.Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1)
						.Select(pair => pair.Split('=', 2)).ToDictionary(pair => pair[0], pair => (object)pair[1]);
					return Run(() => OneSignal.Current.NotificationOpened(new OSNotificationOpenedResult
					{
						notification = new OSNotification { payload = new OSNotificationPayload { additionalData = data.Count > 0 ? data : null } },
						action = new OSNotificationAction(),
					}));
				case "link":
					return Run(() => App.SendOnAppLinkRequestReceived(new Uri(arg)));
				default:
					Console.WriteLine("commands: tab N, back, show, set NAME VALUE, do NAME [INDEX], theme dark|light, notify KEY=VALUE ..., link URL, quit");
					return Take();
			}
		}

		/// <summary>
		/// Runs an action on the main thread, waits for the work it started to settle and shows the
		/// page.
		/// </summary>
		static string Run(Action action, bool settle = true)
		{
			Take();
			try
			{
				MainThreadContext.Run(action);
			}
			catch (Exception e)
			{
				Console.WriteLine($"error: {(e.InnerException ?? e).Message}");
			}
			string shown = Describe();
			for (int stable = 0, i = 0; settle && stable < 8 && i < 400; i++)
			{
				Thread.Sleep(25);
				string now = Describe();
				bool busy = CurrentPage.BindingContext is BaseViewModel model && model.IsBusy;
				bool waiting = pendingRequests > 0 || MainThreadContext.Operations > 0 || ThreadPool.PendingWorkItemCount > 0;
				stable = now == shown && !waiting && !busy ? stable + 1 : 0;
				shown = now;
			}
			Console.Write(shown);
			return Take();
		}

		static string Take()
		{
			lock (transcript)
			{
				string text = transcript.ToString();
				transcript.Clear();
				return text;
			}
		}

		/// <summary>
		/// The page's title and the theme in force, its binding context's plain values, the address a web
		/// view opens and each item of its lists.
		/// </summary>
		static string Describe()
		{
			var text = new StringBuilder();
			MainThread.BeginInvokeOnMainThread(() =>
			{
				var page = CurrentPage;
				var context = page.BindingContext;
				text.AppendLine($"== {page.GetType().Name}: {page.Title} ({App.Resources.GetType().Name})");
				foreach (var property in context.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0))
				{
					var value = property.GetValue(context);
					if (value is string || (value != null && value.GetType().IsPrimitive))
						text.AppendLine($"{property.Name}: {value}");
					else if (value is Obtaria.Mobile.Models.BaseModel model)
						text.AppendLine($"{property.Name}: {Item(model)}");
					else if (value is UrlWebViewSource source)
						text.AppendLine($"{property.Name}: {source.Url}");
				}
				foreach (var list in Lists(context))
				{
					for (int i = 0; i < list.Count; i++)
						text.AppendLine($"[{i}] {Item(list[i])}");
				}
			});
			return text.ToString();
		}

		static IEnumerable<IList> Lists(object context) =>
			context.GetType().GetProperties().Select(p => p.GetValue(context)).OfType<IList>();

		static string Item(object item)
		{
			var parts = new List<string>();
			foreach (var name in new[] { "Title", "PriceFormattedString", "Count" })
			{
				var value = item.GetType().GetProperty(name)?.GetValue(item);
				if (value != null)
					parts.Add(value.ToString().Replace(Environment.NewLine, " "));
			}
			return string.Join(" | ", parts);
		}

		/// <summary>
		/// Writes through to the console and keeps what was written for the command's transcript.
		/// </summary>
		class Recorder : TextWriter
		{
			readonly TextWriter console;

			public Recorder(TextWriter console) => this.console = console;

			public override Encoding Encoding => console.Encoding;

			public override void Write(char value)
			{
				lock (transcript)
				{
					transcript.Append(value);
					console.Write(value);
				}
			}

			public override void Write(string value)
			{
				lock (transcript)
				{
					transcript.Append(value);
					console.Write(value);
				}
			}
		}
	}
}
