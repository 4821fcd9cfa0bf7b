/*
 * Sets up the app: Shell navigation as the root page, OneSignal push with its automatic permission
 * prompt and in-app launch URL turned off, and the light or dark resource set matching the device
 * theme at start and resume. Opened notifications and incoming app links are both turned into
 * Shell routes.
 */
using Obtaria.Mobile.Themes;
using Com.OneSignal;
using Com.OneSignal.Abstractions;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Obtaria.Mobile
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            // The Shell must exist before the notification and app-link handlers call
            // Shell.Current.GoToAsync.
            MainPage = new AppShell();

            OneSignal.Current.StartInit("YOUR_ONESIGNAL_APP_ID")
                .Settings(new Dictionary<string, bool>
                    {
                        { "kOSSettingsKeyAutoPrompt", false },
                        { "kOSSettingsKeyInAppLaunchURL", false }
                    }
                 )
                .InFocusDisplaying(OSInFocusDisplayOption.Notification)
                .HandleNotificationOpened(HandleNotificationOpened)
                .EndInit();

            OneSignal.Current.RegisterForPushNotifications();
        }

        public static void ApplyTheme()
        {
            // Any value other than Dark, including Unspecified, falls back to the light theme.
            if (AppInfo.RequestedTheme == AppTheme.Dark)
            {
                Current.Resources = new DarkTheme();
            }
            else
            {
                Current.Resources = new LightTheme();
            }
        }

        protected override void OnStart()
        {
            ApplyTheme();
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
            // Applied again on resume to pick up a theme change made while the app was in the
            // background.
            ApplyTheme();
        }

        static async void HandleNotificationOpened(OSNotificationOpenedResult result)
        {
            OSNotificationPayload payload = result.notification.payload;
            Dictionary<string, object> additionalData = payload.additionalData;
            string message = payload.body;
            string actionID = result.action.actionID;

            if (additionalData != null)
            {
                // A postId takes precedence over an itemId, and only the title is escaped. For
                // example, postId 42 with the title "A & B" gives
                // /post?postId=42&postTitle=A%20%26%20B.
                if (additionalData.ContainsKey("postId"))
                {
                    await Shell.Current.GoToAsync($"/post?postId={additionalData["postId"]}&postTitle={Uri.EscapeDataString($"{additionalData["postTitle"]}")}");
                }
                else if (additionalData.ContainsKey("itemId"))
                {
                    await Shell.Current.GoToAsync($"/itemdetails?itemId={additionalData["itemId"]}");
                }
            }
        }

        protected async override void OnAppLinkRequestReceived(Uri uri)
        {
            base.OnAppLinkRequestReceived(uri);
            await Shell.Current.GoToAsync(uri.PathAndQuery ?? "");
        }
    }
}
