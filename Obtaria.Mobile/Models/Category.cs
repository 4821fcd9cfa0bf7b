/*
 * Category model with the same shape as a brand: a title plus an "image" path from JSON.
 * ImageSource builds a cached image from that path, and relative paths get the shop host in front
 * of them.
 */
using Newtonsoft.Json;
using System;
using Xamarin.Forms;

namespace Obtaria.Mobile.Models
{
	public class Category : BaseModel
	{
		string title;
		public string Title
		{
			get { return title; }
			set { SetProperty(ref title, value); }
		}

		string imageUri;

		[JsonProperty("image")]
		public string ImageUri
		{
			get { return imageUri; }
			set
			{
				SetProperty(ref imageUri, value);
			}
		}

		public ImageSource ImageSource
		{
			get
			{
				// An empty path gives no image at all rather than a broken one.
				if (string.IsNullOrEmpty(ImageUri))
					return null;

				string tmp = ImageUri;

				if (!ImageUri.StartsWith("http"))
				{
					tmp = $"https://shop.example{tmp}";
				}

				return new UriImageSource()
				{
					CacheValidity = TimeSpan.FromDays(14),
					CachingEnabled = true,
					Uri = new Uri(tmp)
				};
			}
		}
	}
}
