using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// MainMenu: the menu layer's object, the 3D selection carousel, the ad and purchase handlers,
	/// the ad message and the menu camera.
	/// </summary>
	static partial void MainMenuScene()
	{
		Engine.RegisterScene("MainMenu", delegate {
			GameObject futile = new GameObject("Futile");
			futile.AddComponent<Futile>();
			futile.AddComponent<FutileMain>()._initalPageType = AB2PageType.TitlePage;

			GameObject selection = new GameObject("Selection");
			Carousel(selection, "BowlingBallSelection", "BowlingBall", "BowlingBallMoving", 0, 0.5f);
			Carousel(selection, "LevelSelection", "Alley", "LevelSelectMoving", 0.5f, 1);

			new GameObject("AdCenter").AddComponent<TempAdCenterHandler>();
			new GameObject("PurchaseHandler").AddComponent<PurchaseHandler>();

			GameObject adMessage = new GameObject("IncentivisedAdMessage");
			adMessage.AddComponent<UnityEngine.UI.Text>();
			adMessage.AddComponent<AdMessage>();

			GameObject camera = new GameObject("MainMenuCamera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
		});
	}

	/// <summary>
	/// One list of the carousel, in the screen band it is swiped in, hidden until the selection page
	/// shows it.
	/// </summary>
	static void Carousel(GameObject selection, string name, string item, string movingKey, float bandBottom, float bandTop)
	{
		GameObject list = new GameObject(name);
		list.transform.parent = selection.transform;
		ItemListHandler handler = list.AddComponent<ItemListHandler>();
		handler._highlightedKey = item + "Highlighted";
		handler._movingKey = movingKey;
		handler._inUseKey = item + "InUse";
		handler._unlockedKey = item + "Unlocked";
		handler._touchAreaBottom = bandBottom;
		handler._touchAreaTop = bandTop;
		list.SetActive(false);
	}
}
