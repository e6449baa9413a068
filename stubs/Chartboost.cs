// Stand-in for the Chartboost SDK: each call prints one line of what the service would show.
using System;

namespace ChartboostSDK {
	public class CBLocation {
		public static CBLocation Default = new CBLocation();
	}
	public static class Chartboost {
		public static void showMoreApps(CBLocation location) { Console.WriteLine("Chartboost: more apps"); }
	}
	public static class CBExternal {
		public static void showInterstitial(CBLocation location) { Console.WriteLine("Chartboost: interstitial"); }
	}
}
