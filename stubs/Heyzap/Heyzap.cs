// Stand-in for the Heyzap ads SDK (namespace Heyzap). A stand-in, not the SDK: an ad service, plain.
// No ad is ever available; every call is recorded in HeyzapAds.Asked (stand-in extra) for the start to show.
using System.Collections.Generic;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		// Stand-in extra: what was asked, e.g. "HZVideoAd.Fetch", in order.
		public static List<string> Asked = new List<string>();

		public static void Start(string publisherId, int options)
		{
			Asked.Add("HeyzapAds.Start");
		}
	}

	public class HZBannerShowOptions
	{
		public string Position;
	}

	public static class HZBannerAd
	{
		public static void ShowWithOptions(HZBannerShowOptions showOptions)
		{
			HeyzapAds.Asked.Add("HZBannerAd.ShowWithOptions " + (showOptions == null ? "" : showOptions.Position));
		}

		public static void Destroy()
		{
			HeyzapAds.Asked.Add("HZBannerAd.Destroy");
		}
	}

	public static class HZInterstitialAd
	{
		public static void Fetch()
		{
			HeyzapAds.Asked.Add("HZInterstitialAd.Fetch");
		}

		public static void Show()
		{
			HeyzapAds.Asked.Add("HZInterstitialAd.Show");
		}
	}

	public static class HZVideoAd
	{
		public static void Fetch()
		{
			HeyzapAds.Asked.Add("HZVideoAd.Fetch");
		}

		public static bool IsAvailable()
		{
			HeyzapAds.Asked.Add("HZVideoAd.IsAvailable");
			return false;
		}

		public static void show()
		{
			HeyzapAds.Asked.Add("HZVideoAd.show");
		}
	}

	public static class HZIncentivizedAd
	{
		public static void Fetch()
		{
			HeyzapAds.Asked.Add("HZIncentivizedAd.Fetch");
		}

		public static bool IsAvailable()
		{
			HeyzapAds.Asked.Add("HZIncentivizedAd.IsAvailable");
			return false;
		}

		public static void show()
		{
			HeyzapAds.Asked.Add("HZIncentivizedAd.show");
		}
	}
}
