// Stand-in for OneSignal's Com.OneSignal, a push service that no registry serves: it keeps what the
// app sets up and hands the app an opened notification when the push service's stand-in (the
// phone's start) says one was opened.
using Com.OneSignal.Abstractions;
using System;
using System.Collections.Generic;

namespace Com.OneSignal
{
	public class OneSignal
	{
		public static OneSignal Current { get; } = new OneSignal();

		Action<OSNotificationOpenedResult> notificationOpened;

		public bool IsRegisteredForPush { get; private set; }

		public Builder StartInit(string appId) => new Builder(this);

		public void RegisterForPushNotifications()
		{
			IsRegisteredForPush = true;
		}

		/// <summary>
		/// The push service hands the app a notification that the user opened.
		/// </summary>
		public void NotificationOpened(OSNotificationOpenedResult result)
		{
			notificationOpened?.Invoke(result);
		}

		public class Builder
		{
			readonly OneSignal oneSignal;
			Action<OSNotificationOpenedResult> notificationOpened;

			internal Builder(OneSignal oneSignal)
			{
				this.oneSignal = oneSignal;
			}

			public Builder Settings(Dictionary<string, bool> settings) => this;

			public Builder InFocusDisplaying(OSInFocusDisplayOption option) => this;

			public Builder HandleNotificationOpened(Action<OSNotificationOpenedResult> handler)
			{
				notificationOpened = handler;
				return this;
			}

			public void EndInit()
			{
				oneSignal.notificationOpened = notificationOpened;
			}
		}
	}
}

namespace Com.OneSignal.Abstractions
{
	public enum OSInFocusDisplayOption
	{
		None,
		InAppAlert,
		Notification
	}

	public class OSNotificationOpenedResult
	{
		public OSNotification notification;
		public OSNotificationAction action;
	}

	public class OSNotification
	{
		public OSNotificationPayload payload;
	}

	public class OSNotificationPayload
	{
		public string body;
		public Dictionary<string, object> additionalData;
	}

	public class OSNotificationAction
	{
		public string actionID;
	}
}
