using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Shop (loaded additively by the store page): the store's carousel of ten slots, 0 remove ads,
	/// 1-6 the coin packs, 7 like, 8 subscribe, 9 restore (BuyButtonIAP reads the slot it publishes).
	/// </summary>
	static partial void ShopScene()
	{
		Engine.RegisterScene("Shop", delegate {
			ItemListHandler slots = new GameObject("IAPSelect").AddComponent<ItemListHandler>();
			slots._highlightedKey = "IAPSelected";
			slots._movingKey = "IAPMoving";
			slots._itemCount = 10;
		});
	}
}
