using Obtaria.Mobile.Services;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Obtaria.Mobile.ViewModels
{
    /// <summary>
    /// Base of every view model: the page title, the busy flag and change notification.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        private bool isBusy;
        private string title = string.Empty;
        public bool IsBusy
        {
            get => isBusy;
            set => SetProperty(ref isBusy, value);
        }
        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }
        /// <summary>
        /// The banner ad unit of the platform the app runs on.
        /// </summary>
        public string AdId => Device.RuntimePlatform == Device.iOS ? ConstsService.ADMOB_IOS_BANNER : ConstsService.ADMOB_ANDROID_BANNER;

        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
