// Stand-in for the Futile 2D framework's root (Futile, FutileParams, FResolutionLevel, FScreen, FTouch,
// FMultiTouchableInterface). Not the real Futile: nothing is drawn. Futile is a MonoBehaviour on the
// "Futile" object; each Update it sends the engine's touches to the stage's buttons and multi-touchables
// and calls the update handlers of the nodes on the stage.
using System.Collections.Generic;
using UnityEngine;

public class FResolutionLevel
{
	public float maxLength;
	public float displayScale;
	public float resourceScale;
	public string resourceSuffix;
}

public class FutileParams
{
	public List<FResolutionLevel> resLevels = new List<FResolutionLevel>();
	public Vector2 origin = new Vector2(0.5f, 0.5f);
	public bool supportsLandscapeLeft, supportsLandscapeRight, supportsPortrait, supportsPortraitUpsideDown;

	public FutileParams(bool supportsLandscapeLeft, bool supportsLandscapeRight, bool supportsPortrait, bool supportsPortraitUpsideDown)
	{
		this.supportsLandscapeLeft = supportsLandscapeLeft;
		this.supportsLandscapeRight = supportsLandscapeRight;
		this.supportsPortrait = supportsPortrait;
		this.supportsPortraitUpsideDown = supportsPortraitUpsideDown;
	}

	public FResolutionLevel AddResolutionLevel(float maxLength, float displayScale, float resourceScale, string resourceSuffix)
	{
		FResolutionLevel level = new FResolutionLevel();
		level.maxLength = maxLength;
		level.displayScale = displayScale;
		level.resourceScale = resourceScale;
		level.resourceSuffix = resourceSuffix;
		resLevels.Add(level);
		return level;
	}
}

/// <summary>Screen size in pixels and in points (pixels / displayScale).</summary>
public class FScreen
{
	public int pixelWidth, pixelHeight;
	public float width, height, halfWidth, halfHeight;
	public Vector2 origin;
}

public class FTouch
{
	public int fingerId;
	/// <summary>In points, stage space.</summary>
	public Vector2 position;
	public Vector2 deltaPosition;
	public TouchPhase phase;
}

public interface FMultiTouchableInterface
{
	void HandleMultiTouch(FTouch[] touches);
}

public class Futile : MonoBehaviour
{
	public static Futile instance;
	public static FStage stage;
	public static FScreen screen;
	public static FAtlasManager atlasManager;
	public static float displayScale = 1f;
	public static float displayScaleInverse = 1f;
	public static float resourceScale = 1f;
	public static string resourceSuffix = "";

	private readonly Dictionary<int, FButton> _capturedTouches = new Dictionary<int, FButton>();

	private void Awake()
	{
		instance = this;
	}

	public void Init(FutileParams futileParams)
	{
		int pixelWidth = Screen.width, pixelHeight = Screen.height;
		float length = Mathf.Max(pixelWidth, pixelHeight);
		FResolutionLevel chosen = null;
		foreach (FResolutionLevel level in futileParams.resLevels)
		{
			chosen = level;
			if (level.maxLength >= length) break;
		}
		// With no resolution level added, this stub falls back to scale 1 and no suffix. Futile's
		// own Init throws in that case.
		if (chosen == null)
		{
			chosen = new FResolutionLevel();
			chosen.maxLength = length;
			chosen.displayScale = 1f;
			chosen.resourceScale = 1f;
			chosen.resourceSuffix = "";
		}
		displayScale = chosen.displayScale;
		displayScaleInverse = 1f / displayScale;
		resourceScale = chosen.resourceScale;
		resourceSuffix = chosen.resourceSuffix;

		screen = new FScreen();
		screen.pixelWidth = pixelWidth;
		screen.pixelHeight = pixelHeight;
		screen.width = pixelWidth * displayScaleInverse;
		screen.height = pixelHeight * displayScaleInverse;
		screen.halfWidth = screen.width * 0.5f;
		screen.halfHeight = screen.height * 0.5f;
		screen.origin = futileParams.origin;

		atlasManager = new FAtlasManager();
		FSoundManager.Init();
		stage = new FStage("Futile.stage");
		_capturedTouches.Clear();
	}

	private void Update()
	{
		if (stage == null || screen == null) return;
		DispatchTouches();

		List<FNode> listeners = new List<FNode>();
		foreach (FNode node in stage.AllNodes()) if (node._updateHandler != null) listeners.Add(node);
		foreach (FNode node in listeners)
		{
			if (node._updateHandler != null && node.stage == stage) node._updateHandler();
		}
	}

	private void DispatchTouches()
	{
		// Only Input.touches are read, so a mouse click reaches no button in this stub. Futile's
		// own touch manager also turns the mouse button into a touch.
		Touch[] touches = Input.touches;
		if (touches == null || touches.Length == 0) return;
		FTouch[] fTouches = new FTouch[touches.Length];
		for (int i = 0; i < touches.Length; i++)
		{
			FTouch t = new FTouch();
			t.fingerId = touches[i].fingerId;
			t.position = ScreenToStage(touches[i].position);
			t.deltaPosition = touches[i].deltaPosition * displayScaleInverse;
			t.phase = touches[i].phase;
			fTouches[i] = t;
		}

		List<FNode> nodes = stage.AllNodes();
		foreach (FNode node in nodes)
		{
			FMultiTouchableInterface multi = node as FMultiTouchableInterface;
			if (multi != null && node._isMultiTouchEnabled && node.stage == stage) multi.HandleMultiTouch(fTouches);
		}

		foreach (FTouch touch in fTouches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				_capturedTouches.Remove(touch.fingerId);
				// The top-most button is the last drawn.
				List<FNode> current = stage.AllNodes();
				for (int i = current.Count - 1; i >= 0; i--)
				{
					FButton button = current[i] as FButton;
					if (button != null && button.HandleSingleTouchBegan(touch))
					{
						_capturedTouches[touch.fingerId] = button;
						break;
					}
				}
				continue;
			}
			FButton captured;
			if (!_capturedTouches.TryGetValue(touch.fingerId, out captured)) continue;
			if (captured.stage != stage)
			{
				_capturedTouches.Remove(touch.fingerId);
				continue;
			}
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				captured.HandleSingleTouchMoved(touch);
			}
			else if (touch.phase == TouchPhase.Ended)
			{
				_capturedTouches.Remove(touch.fingerId);
				captured.HandleSingleTouchEnded(touch);
			}
			else if (touch.phase == TouchPhase.Canceled)
			{
				_capturedTouches.Remove(touch.fingerId);
				captured.HandleSingleTouchCanceled(touch);
			}
		}
	}

	/// <summary>Screen pixels to stage points (the stage's (0,0) is at the origin of the screen).</summary>
	public static Vector2 ScreenToStage(Vector2 pixels)
	{
		return new Vector2((pixels.x - screen.pixelWidth * screen.origin.x) * displayScaleInverse,
			(pixels.y - screen.pixelHeight * screen.origin.y) * displayScaleInverse);
	}

	/// <summary>Stand-in extra (for the start): stage points to screen pixels.</summary>
	public static Vector2 StageToScreen(Vector2 points)
	{
		return new Vector2(points.x * displayScale + screen.pixelWidth * screen.origin.x,
			points.y * displayScale + screen.pixelHeight * screen.origin.y);
	}

	/// <summary>Stand-in extra (for the start): the nodes of type T on the stage that are visible with all their containers, in draw order.</summary>
	public static List<T> VisibleNodes<T>() where T : FNode
	{
		List<T> found = new List<T>();
		if (stage == null) return found;
		foreach (FNode node in stage.AllNodes())
		{
			T typed = node as T;
			if (typed != null && node.IsAncestryVisible()) found.Add(typed);
		}
		return found;
	}
}
