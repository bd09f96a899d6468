// Stand-in for the AdColony ad SDK: it prints what it would show.
using System;

public static class AdColony
{
	public static void MakeMyWebView(string url) { Console.WriteLine("AdColony: web view opens " + url); }
	public static void AdPlayVideo() { Console.WriteLine("AdColony: video ad plays"); }
	public static void AdShowBanner() { Console.WriteLine("AdColony: banner shown"); }
	public static void AdHideBanner() { Console.WriteLine("AdColony: banner hidden"); }
	public static void AdPutBannerTop() { Console.WriteLine("AdColony: banner at the top"); }
	public static void AdPutBannerBottom() { Console.WriteLine("AdColony: banner at the bottom"); }
}
