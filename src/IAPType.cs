/// <summary>
/// Store items; the value is the product index passed to PurchaseHandler.BuyConsumable.
/// </summary>
public enum IAPType
{
	Ads = 0,
	CoinPack1 = 1,
	CoinPack2 = 2,
	CoinPack3 = 3,
	CoinPack4 = 4,
	CoinPack5 = 5,
	CoinPack6 = 6
}
