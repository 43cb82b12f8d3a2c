/*
 * Covers buying from the alley carousel, the purchase window, the store carousel, billing
 * callbacks and the ad message, starting from boot. Coin totals are saved to PlayerPrefs before
 * the page that reads them opens. Each swipe moves a carousel by one item, and the tests check the
 * selected index that is saved to PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Alley and ball selection, the purchase window, the store, billing and ads, through the start.
/// </summary>
public class StoreTests
{
	private static AB2Page Page { get { return FutileMain.instance.currentPage; } }

	/// <summary>
	/// Title -> selection, the alley list swiped one step to Neptune (2000 coins), Buy.
	/// </summary>
	private static void OpenNeptunePurchase(int coins)
	{
		Launcher.Boot();
		// Saved before Play so that the purchase window's label shows this total.
		PlayerPrefs.SetInt("TotalCoinsInGame", coins);
		Launcher.Do("press Play");
		// A 400-pixel swipe to the left moves the highlight from alley 0 to alley 1.
		Launcher.Do("swipe 800 500 400 500");
		Assert.Equal(1, PlayerPrefs.GetInt("AlleyHighlighted"));
		Launcher.Do("press Buy");
		Assert.IsType<PurchaseWindowPage>(Page);
		Assert.Contains("labels: " + coins + " | Neptune: bowl under the sea | 2000", Launcher.Do("show"));
	}

	[Fact]
	public void ConfirmWithEnoughCoinsBuysTheAlleyAndPutsItInUse()
	{
		OpenNeptunePurchase(2500);
		Launcher.Do("press ButtonConfirm");

		Assert.IsType<AlleyBallSelectPage>(Page);
		// 2500 minus the price of 2000 leaves 500, and the bought alley becomes the one in use.
		Assert.Equal(500, PlayerPrefs.GetInt("TotalCoinsInGame"));
		Assert.Equal(1, PlayerPrefs.GetInt("AlleyInUse"));
		Assert.True(GameObject.Find("LevelSelection").GetComponent<ItemListHandler>().UnlockedItem(1));
		Assert.Equal(new[] {1, 1}, PlayerPrefsX.GetIntArray("AlleyUnlocked").Take(2));
		Assert.Contains("buttons: Start | Statistics | ButtonBack", Launcher.Do("show"));
	}

	[Fact]
	public void ConfirmWithTooFewCoinsDeductsNothingAndHighlightsBuyCoins()
	{
		// One coin short of the 2000 price: nothing is deducted, and the buy-coins button is
		// enlarged.
		OpenNeptunePurchase(1999);
		Launcher.Do("press ButtonConfirm");

		Assert.IsType<PurchaseWindowPage>(Page);
		Assert.Equal(1999, PlayerPrefs.GetInt("TotalCoinsInGame"));
		Assert.False(GameObject.Find("LevelSelection").GetComponent<ItemListHandler>().UnlockedItem(1));
		FButton buyCoins = Futile.VisibleNodes<FButton>().Single(b => b.sprite.element.name == "ButtonBuyCoins");
		Assert.True(buyCoins.scale > 1);

		Launcher.Do("press ButtonBuyCoins");
		Assert.IsType<StorePage>(Page);
	}

	[Fact]
	public void TheStoreSlotShowsItsOneButton()
	{
		Launcher.Boot();
		Launcher.Do("press ButtonShop");
		Launcher.Do("wait 0.5");
		Assert.Contains("buttons: Buy | ButtonBack", Launcher.Do("show"));
		// Seven swipes step the store selection from its first slot to slot 7.
		for (int slot = 1; slot <= 7; slot++)
		{
			Launcher.Do("swipe 800 300 400 300");
		}
		Assert.Equal(7, PlayerPrefs.GetInt("IAPSelected"));
		Assert.Contains("buttons: Like | ButtonBack", Launcher.Do("show"));

		// Like brings TotalCoinsInGame to 50000, opens a link, and removes the Like button.
		Launcher.Do("press Like");
		Assert.Equal(50000, PlayerPrefs.GetInt("TotalCoinsInGame"));
		Assert.Contains(Application.OpenedURLs, url => url.StartsWith("http://facebook.com/"));
		Assert.Contains("buttons: ButtonBack", Launcher.Do("show"));

		Launcher.Do("press ButtonBack");
		Assert.IsType<TitlePage>(Page);
		Assert.Null(GameObject.Find("IAPSelect"));
	}

	[Fact]
	public void UnpaidCoinPackLeavesTheCoinsWhileACompletedOneCreditsThem()
	{
		Launcher.Boot();
		PlayerPrefs.SetInt("TotalCoinsInGame", 100);
		Launcher.Do("press ButtonShop");
		Launcher.Do("swipe 800 300 400 300");
		// The Buy made through billing fails, as the log shows, and leaves the 100 coins
		// untouched; the direct ProcessPurchase call below credits 2000 for COINS_1, making 2100.
		Launcher.Do("press Buy");
		Assert.Contains("OnPurchaseFailed", string.Join("\n", Engine.Log));
		Assert.Equal(100, PlayerPrefs.GetInt("TotalCoinsInGame"));

		PurchaseHandler handler = GameObject.Find("PurchaseHandler").GetComponent<PurchaseHandler>();
		handler.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("COINS_1", "COINS_1", ProductType.Consumable))));
		Assert.Equal(2100, PlayerPrefs.GetInt("TotalCoinsInGame"));
		Assert.Contains("labels: 2100", Launcher.Do("show"));
	}

	[Fact]
	public void VideoWithNoAdShowsTheMessageAndClearsIt()
	{
		Launcher.Boot();
		// With no ad available, the message appears, clears after a second, and no coins are
		// added.
		Launcher.Do("press ButtonFilm");
		Assert.Equal("Try Again Tomorrow", GameObject.Find("IncentivisedAdMessage").GetComponent<UnityEngine.UI.Text>().text);

		Launcher.Do("wait 1");
		Assert.Equal("", GameObject.Find("IncentivisedAdMessage").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(0, PlayerPrefs.GetInt("TotalCoinsInGame"));
	}

	[Fact]
	public void TheCarouselStopsAtEitherEnd()
	{
		Launcher.Boot();
		Launcher.Do("press Play");
		// At index 0, a swipe to the right keeps the highlight at 0; ten swipes to the left then
		// clamp it at 9, the last alley, and highlighting an alley does not change AlleyInUse.
		Launcher.Do("swipe 400 500 800 500");
		Assert.Equal(0, PlayerPrefs.GetInt("AlleyHighlighted"));

		for (int i = 0; i < 10; i++)
		{
			Launcher.Do("swipe 800 500 400 500");
		}
		Assert.Equal(9, PlayerPrefs.GetInt("AlleyHighlighted"));
		Assert.Equal("false", PlayerPrefs.GetString("LevelSelectMoving"));
		Assert.Equal(0, PlayerPrefs.GetInt("AlleyInUse"));
	}
}
