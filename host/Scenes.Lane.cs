using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The lane that the Practice and main scenes share: the two cameras, the alley and objects with
	/// its tags, the floor, ten pins and their collection, the pin sound trigger and the ball with its
	/// throwing parts and the ball controller of that scene. The lane runs from the ball (z = 0)
	/// toward negative z: pins from z = -710 to -746, the floor ends at z = -780 where the pit begins.
	/// Returns the ball; pinDeckCamera is the main camera's controller.
	/// </summary>
	static GameObject Lane<TBallController>(out CameraController pinDeckCamera) where TBallController : BaseBowlingBallController
	{
		// The start camera looks straight down on the ball, the screen's up pointing down the lane.
		GameObject startCamera = new GameObject("StartCamera");
		startCamera.tag = Tags.secondaryCamera;
		startCamera.AddComponent<Camera>();
		startCamera.transform.position = new Vector3(0, 100, 0);
		startCamera.transform.rotation = Quaternion.Euler(90, 180, 0);

		GameObject pinDeck = new GameObject("PinDeckCamera");
		pinDeck.tag = "MainCamera";
		pinDeck.AddComponent<Camera>();
		pinDeck.transform.position = new Vector3(0, 40, -640);
		pinDeck.transform.rotation = Quaternion.Euler(20, 180, 0);
		pinDeckCamera = pinDeck.AddComponent<CameraController>();

		GameObject alley = new GameObject("Alley");
		alley.tag = Tags.alley;
		alley.AddComponent<AlleySelection>();
		foreach (string tag in new[] {"AlleyBackground", "AlleyBackgroundBottom", "AlleyBackgroundTop", "AlleyBackPanel", "AlleyGutter", "AlleyUnder", "AlleySideWall"})
		{
			Textured(new GameObject(tag), alley).tag = tag;
		}

		// The lane's floor, 48 wide (the gutters start at |x| = 24), its top at y = 1.
		GameObject floor = Textured(new GameObject("AlleyFloor"), alley);
		floor.tag = Tags.alleyFloor;
		floor.transform.position = new Vector3(0, 0, -370);
		floor.AddComponent<BoxCollider>().size = new Vector3(48, 2, 820);

		GameObject pins = new GameObject("Pins");
		pins.tag = Tags.pinCollection;
		pins.AddComponent<PinManager>();
		// Pin 1 nearest the bowler; the bowler faces -z, so his left is +x.
		float[,] spots = {{0, 0}, {1, 1}, {-1, 1}, {2, 2}, {0, 2}, {-2, 2}, {3, 3}, {1, 3}, {-1, 3}, {-3, 3}};
		for (int i = 0; i < 10; i++)
		{
			GameObject pin = new GameObject("Pin" + (i + 1).ToString("00"));
			pin.tag = Tags.pin;
			pin.transform.parent = pins.transform;
			pin.transform.position = new Vector3(spots[i, 0] * 6.85f, 8, -710 - spots[i, 1] * 12);
			pin.AddComponent<Rigidbody>();
			pin.AddComponent<BoxCollider>().size = new Vector3(4, 15, 4);
			pin.AddComponent<PinState>();
		}

		// Over the pin deck up to the pit, both gutters included: entering plays the pins' sound
		// (the first pin scan), leaving ends the turn.
		GameObject trigger = new GameObject("PinSoundTrigger");
		trigger.transform.position = new Vector3(0, 8, -740);
		BoxCollider triggerBox = trigger.AddComponent<BoxCollider>();
		triggerBox.size = new Vector3(80, 30, 80);
		triggerBox.isTrigger = true;

		// The ball rests on the floor (radius 4, centre at y = 4 overlaps the floor's top).
		GameObject ball = Textured(new GameObject("BowlingBall"), null);
		ball.tag = Tags.bowlingBall;
		ball.transform.position = new Vector3(0, 4, 0);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>().radius = 4;
		ball.AddComponent<SplineInterpolator>();
		ball.AddComponent<BowlingBallSplineController>();
		ball.AddComponent<TextureBowlingBall>();
		ball.AddComponent<TBallController>()._waitBeforeReset = 1;
		BaseBallDragging dragging = ball.AddComponent<BaseBallDragging>();
		dragging._startCamera = startCamera;
		dragging._xOnlyDrag = true;
		ball.AddComponent<BaseSwipeControl>()._swipeLinePrefab = SharedPrefab("SwipeLine", delegate(GameObject line) {
			line.AddComponent<SwipeLine>();
		});
		return ball;
	}

	/// <summary>
	/// The menu layer's prefab that CheckFutileMenu instantiates when the scene is loaded on its own:
	/// its first page is the in-game help.
	/// </summary>
	static GameObject FutilePrefab()
	{
		return SharedPrefab("Futile", delegate(GameObject futile) {
			futile.AddComponent<Futile>();
			futile.AddComponent<FutileMain>()._initalPageType = AB2PageType.InGameHelp;
		});
	}
}
