/*
 * Static single-character strings that name glyphs for use with an icon font.
 */
namespace Obtaria.Mobile.Services
{
	public static class IconFont
	{
		public static string Store = "\uf54e";
		public static string Cart = "\uf07a";
		public static string CartPlus = "\uf217";
		public static string Info = "\uf05a";
	}
}
