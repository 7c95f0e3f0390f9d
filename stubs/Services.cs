// Stand-ins for the analytics, ad and in-app store plug-ins. No service is reached: each prints
// what it was asked, and the store answers unpaid.
using System;

public class GoogleAnalyticsV4
{
    public static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();
    public void LogScreen(string title) => Console.WriteLine("Analytics: screen " + title);
}

public static class UnityAdsHelper
{
    public static void ShowAd(string placement) => Console.WriteLine("Ads: show " + placement);
}

public class AdsHandler
{
    public static AdsHandler Instance = new AdsHandler();
    public void LoadAd() => Console.WriteLine("Ads: load an ad");
}

public class CarPurchaseScript
{
    public static CarPurchaseScript Instance = new CarPurchaseScript();
    public void Buy1000Gold() => Console.WriteLine("Store: 1000 gold not paid, nothing credited");
}
