/// <summary>
/// The engine's part that the scene files would play: one builder for each scene name the code loads,
/// and the prefabs it instantiates or loads. Each scene's builder stands in its own file.
/// </summary>
public static partial class Scenes
{
	public static void Register()
	{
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
