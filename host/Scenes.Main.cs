using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// main, the game: the menu layer's check, the light source, the game controller (the computer
	/// player is removed at start outside survival), the lane with the game's ball controller, the
	/// scoreboard handler with four boards and their panels of texts, the alley/ball carousel the
	/// pause menu's selection uses, the floor's reflection, the frame rate watch, the cover panel and
	/// the native layer's multiplayer receiver.
	/// </summary>
	static partial void MainScene()
	{
		Engine.RegisterScene("main", delegate {
			new GameObject("CheckFutileMenu").AddComponent<CheckFutileMenu>()._futilePrefab = FutilePrefab();
			new GameObject("CheckLightSource").AddComponent<CheckLightSource>()._alleyLightPrefab = SharedPrefab("AlleyLight", delegate(GameObject light) {
				light.AddComponent<Light>();
			});

			GameObject controller = new GameObject("GameController");
			controller.tag = Tags.gameController;
			controller.AddComponent<GameController>();
			controller.AddComponent<AIController>();

			CameraController pinDeckCamera;
			Lane<BowlingBallController>(out pinDeckCamera);
			pinDeckCamera.gameObject.AddComponent<FixCameraView>();

			GameObject floor = GameObject.Find("AlleyFloor");
			floor.AddComponent<MirrorReflection>();
			floor.GetComponent<Renderer>().sharedMaterial.SetFloat("_ReflectionAlpha", 1);

			GameObject handler = new GameObject("ScoreBoardHandler");
			handler.tag = Tags.scoreBoardHandler;
			handler.AddComponent<ScoreBoardData>();
			handler.AddComponent<ScoreBoardTextUpdate>();
			handler.AddComponent<ScoreBoardMultiTextUpdate>();
			handler.AddComponent<ScoreBoardUpdate>();
			handler.AddComponent<ScoreBoardCalculator>();
			ScoreBoardSwipeHandler swipe = handler.AddComponent<ScoreBoardSwipeHandler>();
			// Boards side by side toward screen right (-x under the start camera), beyond the pins.
			swipe.itemSpacing = new Vector3(-600, 0, 0);
			swipe.moveTime = 5;
			swipe.swipeThreshold = 50;

			GameObject small = SharedPrefab("ScoreBoardTextSmall", delegate(GameObject text) {
				text.AddComponent<TextMesh>();
			});
			GameObject large = SharedPrefab("ScoreBoardTextLarge", delegate(GameObject text) {
				text.AddComponent<TextMesh>();
			});
			for (int i = 1; i <= 4; i++)
			{
				GameObject board = Textured(new GameObject("ScoreBoard" + i), null);
				board.tag = Tags.scoreBoard;
				board.transform.position = new Vector3(0, 300, -1000);
				board.AddComponent<LookAtCamera>();
				GameObject panel = new GameObject("ScorePanel" + i);
				panel.transform.parent = board.transform;
				panel.transform.localPosition = Vector3.zero;
				CreateScoreBoardTexts texts = panel.AddComponent<CreateScoreBoardTexts>();
				texts.playerRef = i;
				texts._scoreBoardTextPrefabSmall = small;
				texts._scoreBoardTextPrefabLarge = large;
			}

			GameObject selection = new GameObject("Selection");
			Carousel(selection, "BowlingBallSelection", "BowlingBall", "BowlingBallMoving", 0, 0.5f);
			Carousel(selection, "LevelSelection", "Alley", "LevelSelectMoving", 0.5f, 1);

			GameObject fps = new GameObject("FPSCounter");
			fps.AddComponent<FPSCounter>();
			fps.AddComponent<AlleyPerformance>();

			new GameObject("CoverPanel").AddComponent<CoverPanel>();
			new GameObject("MultiplayerController").AddComponent<MultiplayerController>();
		});
	}
}
