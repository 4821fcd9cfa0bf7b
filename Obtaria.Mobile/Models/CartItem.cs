namespace Obtaria.Mobile.Models
{
	/// <summary>
	/// A shop item plus quantity, stored in the cart.
	/// </summary>
	public class CartItem : ShopItem
	{
		int count;
		public int Count
		{
			get => count;
			set => SetProperty(ref count, value);
		}

		public CartItem()
		{

		}

		/// <summary>
		/// Copies only the listed fields; Brand and Keywords keep their defaults. The sale price
		/// and its expiry come along, so an item on sale is charged the sale price.
		/// </summary>
		public CartItem(ShopItem item)
		{
			this.Id = item.Id;
			this.Title = item.Title;
			this.Desc = item.Desc;
			this.ImageUri = item.ImageUri;
			this.IsAvailable = item.IsAvailable;
			this.Price = item.Price;
			this.TempPrice = item.TempPrice;
			this.TempPriceExpire = item.TempPriceExpire;
			this.Category = item.Category;
		}

		public CartItem(ShopItem item, int count) : this(item)
		{
			this.Count = count;
		}

		/// <summary>
		/// Rebuilds a plain ShopItem with the same subset of fields as the copy constructor.
		/// </summary>
		public ShopItem GetShopItem()
		{
			return new ShopItem
			{
				Id = this.Id,
				Title = this.Title,
				Desc = this.Desc,
				IsAvailable = this.IsAvailable,
				ImageUri = this.ImageUri,
				Price = this.Price,
				TempPrice = this.TempPrice,
				TempPriceExpire = this.TempPriceExpire,
				Category=this.Category
			};
		}
	}
}
