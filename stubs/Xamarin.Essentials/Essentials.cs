// Stand-in for the device side of Xamarin.Essentials: the served package throws for these members
// off the phone. Preferences live in memory, the main thread is the caller's (one action at a
// time), and what the phone would show for Browser and Share is written as one line to standard
// output.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
	public static class Preferences
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static string Get(string key, string defaultValue) => Get<string>(key, defaultValue);

		public static int Get(string key, int defaultValue) => Get<int>(key, defaultValue);

		public static void Set(string key, string value) => Set<string>(key, value);

		public static void Set(string key, int value) => Set<int>(key, value);

		static T Get<T>(string key, T defaultValue)
		{
			lock (values)
			{
				return values.TryGetValue(key, out object value) && value is T t ? t : defaultValue;
			}
		}

		static void Set<T>(string key, T value)
		{
			lock (values)
			{
				values[key] = value;
			}
		}
	}

	public static class MainThread
	{
		static readonly object mainThread = new object();

		public static void BeginInvokeOnMainThread(Action action)
		{
			lock (mainThread)
			{
				action();
			}
		}
	}

	public enum AppTheme
	{
		Unspecified,
		Light,
		Dark
	}

	public static class AppInfo
	{
		/// <summary>
		/// The device's theme setting; the phone's start changes it.
		/// </summary>
		public static AppTheme RequestedTheme { get; set; } = AppTheme.Light;
	}

	public enum BrowserLaunchMode
	{
		SystemPreferred,
		External
	}

	public static class Browser
	{
		public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
		{
			Console.WriteLine($"browser ({launchMode}): {uri}");
			return Task.CompletedTask;
		}
	}

	public class ShareTextRequest
	{
		public string Title { get; set; }

		public string Subject { get; set; }

		public string Text { get; set; }
	}

	public static class Share
	{
		public static Task RequestAsync(ShareTextRequest request)
		{
			Console.WriteLine($"share: {request.Title} | {request.Subject} | {request.Text?.Replace(Environment.NewLine, " ")}");
			return Task.CompletedTask;
		}
	}
}
