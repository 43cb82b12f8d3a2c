/*
 * Store page that loads the shop scene additively and asynchronously, hides ads and resets the
 * shop keys in prefs on construction. Start then shows a coin indicator, an IAP buy button and a
 * back button. Releasing the back button also destroys the scene object named "IAPSelect". GiveIAP
 * adds granted coins to the saved total and refreshes the indicator, so it needs Start to have
 * run.
 */
using UnityEngine;

public class StorePage : AB2Page
{
    CoinIndicator coinIndicator;
    BuyButtonIAP buy;
    
    public StorePage()
    {
        Application.LoadLevelAdditiveAsync("Shop");
        NativeWrapper.HideAd();

        PlayerPrefs.SetString("ShopActive","true");
        PlayerPrefs.SetInt("IAPSelected",0);
    }

    public CoinIndicator CoinIndicator
    {
        get
        {
            return coinIndicator;
        }
    }

    public override void Start()
    {
        coinIndicator = new CoinIndicator();
        AddChild(coinIndicator);
        
        buy = new BuyButtonIAP();
        // Raised three of its own heights above the page centre.
        buy.SetPosition(0, buy.Height*3);
        AddChild(buy);
        
        BackButton backButton = new BackButton();
        AddChild(backButton);
        backButton.Button.SignalRelease+=HandleShopBackButtonRelease;
    }

    void SetupBuy()
    {
        buy = new BuyButtonIAP();
        buy.SetPosition(0, buy.Height*3);
        AddChild(buy);
    }

    void HandleShopBackButtonRelease(FButton button)
    {
        ShopBackButton();
    }

    public void ShopBackButton()
    {
        FutileMain.instance.DestroyGameObject(GameObject.Find("IAPSelect"));
    }

    public void GiveIAP(int coinAmount)
    {
        // Example: 200 saved coins plus a 500-coin grant stores 700.
        PlayerPrefs.SetInt("TotalCoinsInGame",PlayerPrefs.GetInt("TotalCoinsInGame")+coinAmount);
        coinIndicator.UpdateLabel();
    }
}
