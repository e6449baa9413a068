// Stand-in for the AdMob wrapper (AdmobVNTIS_Interstitial, GoogleMobileAds): each call prints one line.
using System;

namespace GoogleMobileAds.Api { }
namespace GoogleMobileAds.Common { }

public static class AdmobVNTIS_Interstitial {
	public static void _showInterstitial() { Console.WriteLine("AdMob: interstitial"); }
}
