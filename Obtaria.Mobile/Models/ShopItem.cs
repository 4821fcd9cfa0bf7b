/*
 * Shop product model bound from the API JSON, holding category and brand ids, list and sale
 * prices, and availability. ImageUri expands relative paths to full shop URLs on read, and
 * ImageSource wraps the result as a cached image. A sale price counts only while it is positive
 * and its expiry, parsed from text, is in the future. PriceFormattedString renders either the list
 * price alone or the struck-through list price followed by the sale price and its expiry.
 */
using Newtonsoft.Json;
using System;
using Xamarin.Forms;

namespace Obtaria.Mobile.Models
{
	public class ShopItem : BaseModel
	{
		int category;
		public int Category
		{
			get => category;
			set => SetProperty(ref category, value);
		}

		int brand;
		/// <summary>
		/// A JSON null brand is skipped on read and leaves 0, instead of failing to fit into the
		/// int.
		/// </summary>
		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public int Brand
		{
			get => brand;
			set => SetProperty(ref brand, value);
		}

		string title;
		public string Title
		{
			get { return title; }
			set { SetProperty(ref title, value); }
		}

		string keywords;
		public string Keywords
		{
			get => keywords;
			set => SetProperty(ref keywords, value);
		}

		string desc;
		public string Desc
		{
			get { return desc; }
			set { SetProperty(ref desc, value); }
		}

		string imageUri;
		[JsonProperty("image")]
		public string ImageUri
		{
			// Relative paths come back with the shop host in front, so the value read can differ
			// from the one stored. Null or empty values are returned unchanged.
			get
			{
				if(!string.IsNullOrEmpty(imageUri))
					return imageUri.StartsWith("http")?imageUri: $"https://shop.example{imageUri}";

				return imageUri;
			}
			set
			{
				SetProperty(ref imageUri, value);
			}
		}


		int price;
		public int Price
		{
			get => price;
			set => SetProperty(ref price, value);
		}

		int tempPrice;
		[JsonProperty("temp_price")]
		public int TempPrice
		{
			get => tempPrice;
			set => SetProperty(ref tempPrice, value);
		}


		/// <summary>
		/// Starts as true, so an item whose JSON lacks is_available counts as available.
		/// </summary>
		bool isAvailable =true;

		[JsonProperty("is_available")]
		public bool IsAvailable
		{
			get { return isAvailable; }
			set
			{
				SetProperty(ref isAvailable, value);
			}
		}

		string tempPriceExpire;
		[JsonProperty("temp_price_expire")]
		public string TempPriceExpire
		{
			get => tempPriceExpire;
			set => SetProperty(ref tempPriceExpire, value);
		}

		[JsonIgnore]
		public DateTime TempPriceExpireDt
        {
            get
            {
                if (string.IsNullOrEmpty(tempPriceExpire))
                {
					// With no expiry text, this returns one second in the past so the sale is
					// treated as already over.
					return DateTime.Now - TimeSpan.FromSeconds(1);
                }
                else
                {
					return DateTime.Parse(tempPriceExpire);
                }

            }
        }

		[JsonIgnore]
		public ImageSource ImageSource
		{
			get
			{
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

		[JsonIgnore]
		public FormattedString PriceFormattedString
		{
			get
			{
				FormattedString f = new FormattedString();

                // Example: price 25000 and tempPrice 20000 expiring tomorrow show 25,000 struck
                // through, then 20,000 large, then the expiry date and time. The "#,#." format
                // turns a value of 0 into an empty number.
                if (tempPrice < 1 || TempPriceExpireDt < DateTime.Now)
                {
					f.Spans.Add(new Span
					{
						FontAttributes = FontAttributes.Bold,
						FontSize = 40,
						Text = price.ToString("#,#.") + " د.ع.",
						TextColor = Color.FromHex("#ebf6ff"),
					});
				}
				else
				{
					f.Spans.Add(new Span
					{
						FontAttributes = FontAttributes.Bold,
						TextDecorations = TextDecorations.Strikethrough,
						FontSize = 20,
						Text = price.ToString("#,#.") + " د.ع." + Environment.NewLine,
						TextColor = Color.FromHex("#B32E2E"),
					});

					f.Spans.Add(new Span
					{
						FontAttributes = FontAttributes.Bold,
						FontSize = 40,
						Text = tempPrice.ToString("#,#.") + " د.ع.",
						TextColor = Color.FromHex("#69F67D"),
					});

                    f.Spans.Add(new Span
                    {
                        FontAttributes = FontAttributes.Bold,
                        FontSize = 20,
                        Text = Environment.NewLine + TempPriceExpireDt.ToShortDateString() + " " + TempPriceExpireDt.ToShortTimeString() ,
                        TextColor = Color.FromHex("#ebf6ff"),
                    });
                }

				return f;
			}
		}
	}
}
