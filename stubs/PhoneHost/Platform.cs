// Stand-in for the phone's Xamarin.Forms platform: main-thread calls run at once, one at a time,
// on the caller's thread; nothing is drawn.
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
	class PlatformServices : IPlatformServices
	{
		public bool IsInvokeRequired => false;

		public string RuntimePlatform => Device.Android;

		public OSAppTheme RequestedTheme => AppInfo.RequestedTheme == AppTheme.Dark ? OSAppTheme.Dark : OSAppTheme.Light;

		public void BeginInvokeOnMainThread(Action action) => MainThread.BeginInvokeOnMainThread(action);

		public Ticker CreateTicker() => new TimerTicker();

		public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

		public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));

		/// <summary>
		/// Gives the SHA-256 hex string from GetHash, where Xamarin.Forms' Android platform returns
		/// an MD5 hash of the input.
		/// </summary>
		public string GetMD5Hash(string input) => GetHash(input);

		public Color GetNamedColor(string name) => Color.Default;

		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
		{
			NamedSize.Micro => 10,
			NamedSize.Small => 12,
			NamedSize.Large => 22,
			NamedSize.Title => 24,
			_ => 16,
		};

		/// <summary>
		/// Every view measures as an empty size here, where the Android platform measures the
		/// native view.
		/// </summary>
		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

		/// <summary>
		/// Yields an empty stream without fetching anything, where the Android platform downloads
		/// the URI's content.
		/// </summary>
		public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(Stream.Null);

		public IIsolatedStorageFile GetUserStoreForApplication() => new EmptyStore();

		public void OpenUriAction(Uri uri) => Console.WriteLine($"browser: {uri}");

		public void QuitApplication()
		{
		}

		public void StartTimer(TimeSpan interval, Func<bool> callback)
		{
			Timer timer = null;
			timer = new Timer(_ =>
			{
				bool again = false;
				MainThread.BeginInvokeOnMainThread(() => again = callback());
				if (!again)
					timer.Dispose();
			}, null, interval, interval);
		}

		class TimerTicker : Ticker
		{
			Timer timer;

			protected override void EnableTimer() => timer = new Timer(_ => MainThread.BeginInvokeOnMainThread(() => SendSignals()), null, 0, 16);

			protected override void DisableTimer() => timer?.Dispose();
		}
	}

	/// <summary>
	/// Nothing draws, so no image is fetched: the image cache's store stays empty.
	/// </summary>
	class EmptyStore : IIsolatedStorageFile
	{
		public Task CreateDirectoryAsync(string path) => Task.CompletedTask;

		public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(true);

		public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(false);

		public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(DateTimeOffset.MinValue);

		public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult(Stream.Null);

		public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult(Stream.Null);
	}

	/// <summary>
	/// The main thread's context: what an async method started there goes on there, one action at
	/// a time, and the methods still running are counted so a command can wait for its work.
	/// </summary>
	class MainThreadContext : SynchronizationContext
	{
		static readonly MainThreadContext context = new MainThreadContext();
		static int operations;

		public static int Operations => operations;

		public static void Run(Action action) => context.Send(_ => action(), null);

		public override void OperationStarted() => Interlocked.Increment(ref operations);

		public override void OperationCompleted() => Interlocked.Decrement(ref operations);

		public override void Post(SendOrPostCallback callback, object state) => ThreadPool.QueueUserWorkItem(_ => Send(callback, state));

		public override void Send(SendOrPostCallback callback, object state) => MainThread.BeginInvokeOnMainThread(() =>
		{
			var previous = Current;
			SetSynchronizationContext(this);
			try
			{
				callback(state);
			}
			finally
			{
				SetSynchronizationContext(previous);
			}
		});
	}

	class SystemResources : ISystemResourcesProvider
	{
		public IResourceDictionary GetSystemResources() => new ResourceDictionary();
	}
}
