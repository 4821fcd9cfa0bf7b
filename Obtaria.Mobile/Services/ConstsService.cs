/*
 * Holds fixed app settings: the AdMob app and banner ids for Android and iOS, and a table of
 * delivery costs keyed by upper-case region name.
 */
using System.Collections.Generic;

namespace Obtaria.Mobile.Services
{
	public class ConstsService
	{
		public const string ADMOB_ANDROID_ID = "ca-app-pub-0000000000000000~0000000000";
		public const string ADMOB_ANDROID_BANNER = "ca-app-pub-0000000000000000/0000000000";

		public const string ADMOB_IOS_ID = "ca-app-pub-0000000000000000~0000000001";
		public const string ADMOB_IOS_BANNER = "ca-app-pub-0000000000000000/0000000001";

		/// <summary>
		/// Each region maps to a two-element cost array. Keys use the default case-sensitive
		/// comparer and must match exactly, e.g. "BAGHDAD" gives {8000, 10000} while "Baghdad"
		/// finds nothing. The dictionary is a mutable static, so any change to it is seen by every
		/// reader.
		/// </summary>
		public static Dictionary<string, int[]> DeliveryCosts = new Dictionary<string, int[]>()
		{
			["MUTHANNA"] = new int[] { 2000, 4000 },
			["DHIQAR"] = new int[] { 8000, 10000 },
			["BAGHDAD"] = new int[] { 8000, 10000 },
			["QADISIYA"] = new int[] { 8000, 10000 },
			["NAJAF"] = new int[] { 10000, 10000 },
			["KARBALA"] = new int[] { 10000, 10000 },
			["BABIL"] = new int[] { 10000, 10000 },
			["BASRA"] = new int[] { 10000, 10000 },
			["WASIT"] = new int[] { 10000, 10000 },
			["MAYSAN"] = new int[] { 10000, 10000 },
			["ANBAR"] = new int[] { 10000, 10000 },
			["SALAHDEEN"] = new int[] { 10000, 10000 },
			["DYALA"] = new int[] { 10000, 10000 },
			["KIRKUK"] = new int[] { 10000, 10000 },
			["NINAVA"] = new int[] { 10000, 10000 },
			["ERBIL"] = new int[] { 10000, 10000 },
			["SULAYNANIYAH"] = new int[] { 10000, 10000 },
			["DUHOK"] = new int[] { 10000, 10000 },
		};
	}
}
