/*
 * Static wrapper for the shop's REST API. It builds query URLs for items, categories, brands and
 * blog posts, fetches them through one shared HttpClient, and deserializes the JSON replies into
 * model lists. Non-success status codes and exceptions come back as null, or as 0 when submitting
 * an order, rather than being thrown. An order is posted as a JSON body, and the id the server
 * returns is parsed from the reply.
 */
using Obtaria.Mobile.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace Obtaria.Mobile.Services
{
	public class WebService
	{
		// SHOP_ROOT, where it is set, points the app at another server.
		public static readonly string ROOT = Environment.GetEnvironmentVariable("SHOP_ROOT") ?? "https://shop.example";
		/// <summary>
		/// These roots are computed once from ROOT. Static initializers run in textual order, so
		/// ROOT must stay declared above them.
		/// </summary>
		public static readonly string API_ROOT = ROOT + "/api";
		public static readonly string ITEMS_ROOT = API_ROOT + "/items";
		public static readonly string CATS_ROOT = API_ROOT + "/categories";
		public static readonly string BRANDS_ROOT = API_ROOT + "/brands";
		public static readonly string ORDERS_ROOT = API_ROOT + "/orders";

		/// <summary>
		/// Created on first access and reused by every request after that.
		/// </summary>
		static HttpClient client;
		public static HttpClient Client
		{
			get
			{
				if (client == null)
				{
					client = new HttpClient();
				}

				return client;
			}
		}

		public static async Task<List<ShopItem>> GetShopItemsAsync(int offset = 0, int brand = 0, int cat = 0, string title = "", int minPrice = 0, int maxPrice = 0, bool includeUnavailable = false)
		{
			try
			{
				// The query starts with "?" and each later parameter adds a leading "&", e.g.
				// offset 0 and cat 3 give ".../items/?&cat=3". Zero or empty values leave their
				// parameter out.
				string url = $"{ITEMS_ROOT}/?";

				if (offset > 0)
				{
					url += string.Format("offset={0}", offset);
				}

				if (!string.IsNullOrEmpty(title))
				{
					url += "&title=" + HttpUtility.UrlEncode(title);
				}

				if (cat > 0)
				{
					url += string.Format("&cat={0}", cat);
				}

				if (brand > 0)
				{
					url += string.Format("&brand={0}", brand);
				}

				if (minPrice > 0)
				{
					url += string.Format("&min_price={0}", minPrice);
				}

				if (maxPrice > 0)
				{
					url += string.Format("&max_price={0}", maxPrice);
				}

				if (includeUnavailable)
				{
					url += "&include_un=1";
				}


				// The body is read before the status check. A null result cannot tell an HTTP
				// error apart from a network failure or bad JSON.
				var resp = await Client.GetAsync(url);
				string respCont = await resp.Content.ReadAsStringAsync();

				if (!resp.IsSuccessStatusCode)
					return null;

				return JsonConvert.DeserializeObject<List<ShopItem>>(respCont);
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Empty or unparseable ids become 0, which drops that filter, e.g. cat "abc" lists items
		/// from every category.
		/// </summary>
		public static Task<List<ShopItem>> GetShopItemsAsync(int offset = 0, string brand = "", string cat = "", string title = "", int minPrice = 0, int maxPrice = 0, bool includeUnavailable = false)
		{
			int c = 0;

			if (!string.IsNullOrEmpty(cat))
			{
				int.TryParse(cat, out c);
			}

			int b = 0;

			if (!string.IsNullOrEmpty(brand))
			{
				int.TryParse(brand, out b);
			}

			return GetShopItemsAsync(offset, b, c, title, minPrice, maxPrice, includeUnavailable);
		}

		public static async Task<ShopItem> GetShopItemAsync(string itemId)
		{
			// "0" counts as no item, and no request is sent.
			if (string.IsNullOrEmpty(itemId) || itemId == "0")
				return null;

			try
			{
				var resp = await Client.GetAsync($"{ITEMS_ROOT}/{itemId}/");

				string respCont = await resp.Content.ReadAsStringAsync();

				if (resp.IsSuccessStatusCode)
				{
					return JsonConvert.DeserializeObject<ShopItem>(respCont);
				}
				else
				{
					return null;
				}

			}
			catch
			{
				return null;
			}
		}

		public static async Task<List<Category>> GetCategoriesAsync(int offset = 0, string title = "")
		{
			try
			{
				string url = $"{CATS_ROOT}/?";

				if (offset > 0)
				{
					url += string.Format("offset={0}", offset);
				}

				if (!string.IsNullOrEmpty(title))
				{
					url += "&title=" + HttpUtility.UrlEncode(title);
				}

				var resp = await Client.GetAsync(url);
				string respCont = await resp.Content.ReadAsStringAsync();

				if (!resp.IsSuccessStatusCode)
					return null;

				return JsonConvert.DeserializeObject<List<Category>>(respCont);
			}
			catch
			{
				return null;
			}
		}

		public static async Task<List<Brand>> GetBrandsAsync(int offset = 0, string title = "")
		{
			try
			{
				string url = $"{BRANDS_ROOT}/?";

				if (offset > 0)
				{
					url += string.Format("offset={0}", offset);
				}

				if (!string.IsNullOrEmpty(title))
				{
					url += "&title=" + HttpUtility.UrlEncode(title);
				}

				var resp = await Client.GetAsync(url);
				string respCont = await resp.Content.ReadAsStringAsync();

				if (!resp.IsSuccessStatusCode)
					return null;

				return JsonConvert.DeserializeObject<List<Brand>>(respCont);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// The anonymous object's property names become the JSON keys. The result is the reply's
		/// "id", or 0 on a non-success status, a missing or non-numeric id, or any other failure.
		/// </summary>
		public static async Task<int> SubmitOrderAsync(string name, string mobile, string address, int total, Dictionary<string, int>[] items, string notes = "")
		{
			var content = GetJsonContent(new
			{
				name,
				mobile,
				address,
				total,
				items,
				notes,
			});

			try
			{
				var resp = await Client.PostAsync($"{ORDERS_ROOT}/", content);
				string respCont = await resp.Content.ReadAsStringAsync();

				if (!resp.IsSuccessStatusCode)
				{
					return 0;
				}

				var respObj = JsonConvert.DeserializeObject<Dictionary<string, object>>(respCont);

				return int.Parse(respObj["id"].ToString());

			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// A null list throws right away from ToArray, outside the other overload's try block.
		/// </summary>
		public static Task<int> SubmitOrderAsync(string name, string mobile, string address, int total, List<Dictionary<string, int>> items, string notes = "")
		{
			return SubmitOrderAsync(name, mobile, address, total, items.ToArray(), notes);
		}

		public static async Task<List<Post>> GetPostsAsync(int offset = 0, string title = "")
		{
			try
			{
				// Built from ROOT directly with the same "?" then "&" pattern. Unlike the other
				// lookups, a whitespace-only title is left out here.
				string url = ROOT + "/api/blog/?";
				if (offset > 0)
				{
					url += string.Format("offset={0}", offset);
				}

				if (!string.IsNullOrWhiteSpace(title))
				{
					url += "&title=" + HttpUtility.UrlEncode(title);
				}

				var resp = await Client.GetAsync(url);
				var respCont = await resp.Content.ReadAsStringAsync();

				if (!resp.IsSuccessStatusCode)
					return null;

				return JsonConvert.DeserializeObject<List<Post>>(respCont);
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Serializes to a UTF-8 body with the application/json content type.
		/// </summary>
		static StringContent GetJsonContent(object obj)
		{
			return new StringContent(JsonConvert.SerializeObject(obj), Encoding.UTF8, "application/json");
		}
	}
}
