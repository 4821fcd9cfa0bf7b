// Stand-in for the shop's web API, the only server WebService talks to: it serves shop.json,
// shipped beside it, filtered and paged as the app asks, and keeps the orders it is sent.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace ShopServer
{
	public static class Program
	{
		const int PageSize = 10;

		public static void Main(string[] args) => Create(args).Run();

		public static WebApplication Create(string[] args)
		{
			var builder = WebApplication.CreateBuilder(args);
			builder.Logging.SetMinimumLevel(LogLevel.Warning);
			var app = builder.Build();
			var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "shop.json")));
			var items = data["items"].AsArray().ToList();
			var orders = new List<JsonNode>();

			app.MapGet("/api/items/", (HttpRequest req) =>
			{
				var q = req.Query;
				IEnumerable<JsonNode> found = items;
				if (q["include_un"] != "1")
					found = found.Where(i => (bool)i["is_available"]);
				if (int.TryParse(q["cat"], out int cat))
					found = found.Where(i => (int)i["category"] == cat);
				if (int.TryParse(q["brand"], out int brand))
					found = found.Where(i => (int?)i["brand"] == brand);
				if (int.TryParse(q["min_price"], out int min))
					found = found.Where(i => (int)i["price"] >= min);
				if (int.TryParse(q["max_price"], out int max))
					found = found.Where(i => (int)i["price"] <= max);
				return Page(found, q);
			});
			app.MapGet("/api/items/{id:int}/", (int id) =>
			{
				var item = items.FirstOrDefault(i => (int)i["id"] == id);
				return item == null ? Results.NotFound() : Results.Json(item);
			});
			foreach (var (path, key) in new[] { ("categories", "categories"), ("brands", "brands"), ("blog", "posts") })
			{
				var list = data[key].AsArray().ToList();
				app.MapGet($"/api/{path}/", (HttpRequest req) => Page(list, req.Query));
			}
			app.MapPost("/api/orders/", (JsonObject order) =>
			{
				var ids = order["items"]?.AsArray().Select(i => (int)i["id"]) ?? Enumerable.Empty<int>();
				if (ids.Any(id => !items.Any(i => (int)i["id"] == id)))
					return Results.BadRequest();
				lock (orders)
				{
					orders.Add(order);
					order["id"] = orders.Count;
				}
				Console.WriteLine("order: " + order.ToJsonString());
				return Results.Json(new { id = (int)order["id"] });
			});
			return app;
		}

		/// <summary>
		/// Records whose title contains the "title" text, ten from "offset".
		/// </summary>
		static IResult Page(IEnumerable<JsonNode> records, IQueryCollection q)
		{
			string title = q["title"];
			if (!string.IsNullOrEmpty(title))
				records = records.Where(r => ((string)r["title"]).Contains(title, StringComparison.OrdinalIgnoreCase));
			int.TryParse(q["offset"], out int offset);
			return Results.Json(records.Skip(offset).Take(PageSize).ToList());
		}
	}
}
