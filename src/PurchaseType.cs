/// <summary>
/// What the purchase window is buying.
/// </summary>
public enum PurchaseType
{
	Alley,
	BowlingBall,
	IAP
}
