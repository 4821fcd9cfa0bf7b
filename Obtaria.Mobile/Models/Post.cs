/*
 * Blog post model bound from JSON. It keeps the "published_at" value as raw text and also exposes
 * it parsed as a DateTime. Hero stores relative image paths already expanded to full shop URLs.
 */
using System;

namespace Obtaria.Mobile.Models
{
	public class Post : BaseModel
	{
		string publishedAt;
		[Newtonsoft.Json.JsonProperty("published_at")]
		public string PublishedAt { get => publishedAt;
			set => SetProperty(ref publishedAt, value); 
		}

		string title;

		public string Title { get => title; set => SetProperty(ref title, value); }

		string hero;
		/// <summary>
		/// Prefixes the shop host to relative paths; a null value stays null.
		/// </summary>
		public string Hero { get => hero; set => SetProperty(ref hero, value == null || value.StartsWith("http")?value:$"https://shop.example{value}"); }

		string text;
		public string Text { get => text; set => SetProperty(ref text, value); }

		/// <summary>
		/// Parses on every read with the current culture, so a null or malformed publishedAt throws
		/// here.
		/// </summary>
		public DateTime PublishedAtDt { get => DateTime.Parse(publishedAt); }
	}
}
