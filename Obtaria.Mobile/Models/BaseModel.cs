using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Obtaria.Mobile.Models
{
	/// <summary>
	/// Base of the API's models: the "id" every record carries and change notification.
	/// </summary>
	public class BaseModel : INotifyPropertyChanged
	{
		int id;
		public int Id
		{
			get => id;
			set => SetProperty(ref id, value);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "")
		{
			if (EqualityComparer<T>.Default.Equals(backingStore, value))
				return false;

			backingStore = value;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
			return true;
		}
	}
}
