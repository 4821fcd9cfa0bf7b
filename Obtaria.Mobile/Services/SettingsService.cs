using Obtaria.Mobile.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;

namespace Obtaria.Mobile.Services
{
	/// <summary>
	/// Persists browsing state and the cart in Xamarin.Essentials Preferences as JSON strings;
	/// every read deserializes a fresh copy.
	/// </summary>
	public static class SettingsService
	{
		static readonly string KEY_CURRENT_ITEM = "CURRENT_ITEM";
		static readonly string KEY_CURRENT_CAT = "CURRENT_CAT";
		static readonly string KEY_CURRENT_BRAND = "CURRENT_BRAND";
		static readonly string KEY_CART_ITEMS = "CART_ITEMS";
		static readonly string KEY_CART_TOTAL = "CART_TOTAL";

		public static ShopItem CurrentShopItem
		{
			get
			{
				string itemJson = Preferences.Get(KEY_CURRENT_ITEM, "");

				if (!string.IsNullOrEmpty(itemJson))
					return JsonConvert.DeserializeObject<ShopItem>(itemJson);

				return null;
			}
			set
			{
				// Null is stored as an empty string so the getter returns null.
				Preferences.Set(KEY_CURRENT_ITEM, value == null ? "" : JsonConvert.SerializeObject(value));
			}
		}

		public static Category CurrentCategory
		{
			get
			{
				string itemJson = Preferences.Get(KEY_CURRENT_CAT, "");

				if (!string.IsNullOrEmpty(itemJson))
					return JsonConvert.DeserializeObject<Category>(itemJson);

				return null;
			}
			set
			{
				Preferences.Set(KEY_CURRENT_CAT, value == null ? "" : JsonConvert.SerializeObject(value));
			}
		}

		public static Brand CurrentBrand
		{
			get
			{
				string itemJson = Preferences.Get(KEY_CURRENT_BRAND, "");

				if (!string.IsNullOrEmpty(itemJson))
					return JsonConvert.DeserializeObject<Brand>(itemJson);

				return null;
			}
			set
			{
				Preferences.Set(KEY_CURRENT_BRAND, value == null ? "" : JsonConvert.SerializeObject(value));
			}
		}

		/// <summary>
		/// Running total kept separately from the items; it is only ever adjusted by AddToCart,
		/// RemoveFromCart and ClearCart, never recomputed from the stored items.
		/// </summary>
		public static int CartTotal
		{
			get
			{
				return Preferences.Get(KEY_CART_TOTAL, 0);
			}
			set
			{
				Preferences.Set(KEY_CART_TOTAL, value);
			}
		}

		public static List<CartItem> CartItems
		{
			get
			{
				string itemsJSON = Preferences.Get(KEY_CART_ITEMS, "");

				try
				{
					// Corrupt or unreadable JSON yields an empty cart rather than an exception.
					return string.IsNullOrEmpty(itemsJSON) ? new List<CartItem>() : JsonConvert.DeserializeObject<List<CartItem>>(itemsJSON);
				} catch { 
					return new List<CartItem>();
				}
			}
		}

		/// <summary>
		/// Merges by Id: an existing line gains the new Count. The total grows by the added count
		/// at the sale price if it is positive and unexpired, else the list price; e.g. 2 at sale
		/// price 1500 adds 3000. A sale that is over is dropped from the new line, so the line
		/// keeps a sale price only if it was charged.
		/// </summary>
		public static List<CartItem> AddToCart(CartItem item)
		{
			List<CartItem> items = CartItems;
			CartItem i = items.FirstOrDefault(x => x.Id == item.Id);

			if (i == null)
			{
				items.Add(item);
			}
			else
			{
				i.Count += item.Count;
			}

			if (item.TempPrice > 0 && item.TempPriceExpireDt > DateTime.Now)
			{
				CartTotal += item.Count * item.TempPrice;
			}
			else { 
				item.TempPrice = 0;
				CartTotal += item.Count * item.Price;
			}			

			// The list must be written back; CartItems returns a copy, so edits to it are
			// otherwise lost.
			Preferences.Set(KEY_CART_ITEMS, JsonConvert.SerializeObject(items));

			return items;
		}

		public static List<CartItem> RemoveFromCart(int id)
		{
			List<CartItem> items = CartItems;
			CartItem i = items.FirstOrDefault(x => x.Id == id);

			if (i != null)
			{
				items.Remove(i);

				// Subtracts at the price the line was charged, even if its sale has expired since.
				if (i.TempPrice > 0)
				{
					CartTotal -= i.Count * i.TempPrice;
				}
				else
				{
					CartTotal -= i.Count * i.Price;
				}

				Preferences.Set(KEY_CART_ITEMS, JsonConvert.SerializeObject(items));
			}

			return items;
		}

		public static List<CartItem> RemoveFromCart(CartItem item)
		{
			return RemoveFromCart(item.Id);
		}

		public static void ClearCart()
		{
			// Empty string is read back as an empty cart.
			Preferences.Set(KEY_CART_ITEMS, "");
			CartTotal = 0;
		}
	}
}
