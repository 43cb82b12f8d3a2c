/// <summary>
/// The engine's part that the scene files would play: one builder for each scene name the code loads,
/// and the prefabs it instantiates or loads. Each scene's builder stands in its own file.
/// </summary>
public static partial class Scenes
{
	public static void Register()
	{
		// Blank placeholders of the art whose sizes the code measures: the settings sliders' rail
		// must be wider than their dots, and the selection page's ball buy button must clear the
		// menu buttons below it.
		FAtlasElement.sizes["MenuButton"] = FAtlasElement.sizes["MenuButtonDown"] = new UnityEngine.Vector2(200, 30);
		FAtlasElement.sizes["ButtonBuy"] = FAtlasElement.sizes["ButtonDownBuy"] = new UnityEngine.Vector2(80, 20);
		FAtlasElement.sizes["SliderDot"] = FAtlasElement.sizes["SliderDotDown"] = new UnityEngine.Vector2(20, 20);
		FAtlasElement.sizes["SliderRail"] = new UnityEngine.Vector2(200, 10);
		FAtlasElement.sizes["BackgroundPanel"] = new UnityEngine.Vector2(400, 250);
		MainMenuScene();
		MainScene();
		PracticeScene();
		ShopScene();
		MultiplayerScene();
	}

	static partial void MainMenuScene();
	static partial void MainScene();
	static partial void PracticeScene();
	static partial void ShopScene();
	static partial void MultiplayerScene();
}
