using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Practice: the menu layer's check (the "Futile" prefab, first page InGameHelp), the practice
	/// controller and the lane (Scenes.Lane.cs) with the practice ball controller.
	/// </summary>
	static partial void PracticeScene()
	{
		Engine.RegisterScene("Practice", delegate {
			new GameObject("CheckFutileMenu").AddComponent<CheckFutileMenu>()._futilePrefab = FutilePrefab();

			GameObject controller = new GameObject("PracticeGameController");
			controller.tag = Tags.gameController;
			PracticeGameController practice = controller.AddComponent<PracticeGameController>();
			Lane<PracticeBowlingBallController>(out practice.pinDeckCamera);
		});
	}

	/// <summary>
	/// The prefab of that name as the main scene's builder registers it; registered here as built
	/// when no builder has registered it.
	/// </summary>
	static GameObject SharedPrefab(string name, System.Action<GameObject> build)
	{
		if (Engine.Prefab(name) == null)
		{
			Engine.RegisterPrefab(name, build);
		}
		return Engine.Prefab(name);
	}

	/// <summary>
	/// A drawn object with its own material, under parent when given.
	/// </summary>
	static GameObject Textured(GameObject drawn, GameObject parent)
	{
		if (parent != null)
		{
			drawn.transform.parent = parent.transform;
		}
		drawn.AddComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
		return drawn;
	}
}
