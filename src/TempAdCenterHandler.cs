/*
 * Wraps Heyzap ads behind static calls. Every show method except ShowIncentivisedAd, and the
 * fetches in Start, are gated by the "AdsRemoved" flag that NativeHandlerWP8.RemoveAds saves
 * through PlayerPrefsX. Start initializes the SDK, prefetches the three ad types and shows a
 * banner. After each show, the same ad type is fetched again so a later call has one ready.
 */
using UnityEngine;
using Heyzap;

public class TempAdCenterHandler : MonoBehaviour {

    void Start()
    {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        if (PlayerPrefsX.GetBool("AdsRemoved") == false)
        {
            HZIncentivizedAd.Fetch();
            HZInterstitialAd.Fetch();
            HZVideoAd.Fetch();

            ShowBannerAd();
        }		
    }

    private void Update()
    {
    }

    private void OnGUI()
    {
    }

    public static void ShowVideoAd()
    {
        if (PlayerPrefsX.GetBool("AdsRemoved") == false)
        {
            // If no video is loaded, it falls back to an interstitial, which makes the same
            // AdsRemoved check again.
            if (HZVideoAd.IsAvailable() == true)
            {
                HZVideoAd.show();
                HZVideoAd.Fetch();

            }
            else
            {
                ShowInterstitialAd();
            }
        }

    }

    public static void ShowBannerAd()
    {
        if (PlayerPrefsX.GetBool("AdsRemoved") == false)
        {
            // Destroys any existing banner before showing a new one at the bottom; when ads are
            // removed, only the destroy runs.
            HZBannerAd.Destroy();
            HZBannerAd.ShowWithOptions(new HZBannerShowOptions {Position="bottom"});
        }
        else
        {
            HZBannerAd.Destroy();
        }

    }

    public static void BannerCallback()
    {
    }


    public static void ShowInterstitialAd()
    {
        if (PlayerPrefsX.GetBool("AdsRemoved") == false)
        {
            HZInterstitialAd.Show();
            HZInterstitialAd.Fetch();
        }
    }

    public static void ShowIncentivisedAd()
    {
        // This method does not check AdsRemoved, so rewarded ads can still be shown after ads are
        // removed.
        if (HZIncentivizedAd.IsAvailable() == true)
        {
            HZIncentivizedAd.show();
            HZIncentivizedAd.Fetch();
            // Adds 50 coins as soon as show is called, for example 120 becomes 170, without
            // waiting for the ad to finish.
            PlayerPrefs.SetInt("TotalCoinsInGame", PlayerPrefs.GetInt("TotalCoinsInGame") + 50);
        }		
		else
		{
			// When no rewarded ad is loaded, a message is shown instead and no coins are given.
			AdMessage.ShowMessage();
		}
    }
}
