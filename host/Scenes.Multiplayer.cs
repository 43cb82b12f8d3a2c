using ActionBowling;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The tag of the match cards, by which the carousel finds them (its sortTag).
	/// </summary>
	public const string matchCardTag = "MatchCard";

	/// <summary>
	/// Multiplayer (loaded additively by NetworkGamePage): the match handler with its card prefab and
	/// the card carousel, in front of the menu camera; and the prefabs of the online menu and of a card.
	/// </summary>
	static partial void MultiplayerScene()
	{
		Engine.RegisterPrefab("MatchCard", MatchCard);
		Engine.RegisterPrefab("NewGameCenterMenu", delegate(GameObject menu) {
			menu.AddComponent<NewGameCenterMenu>()._menuButtons = ScriptableObject.CreateInstance<GUISkin>();
		});

		Engine.RegisterScene("Multiplayer", delegate {
			GameObject handler = new GameObject("MultiplayerGameHandler");
			handler.tag = Tags.multiplayerGameHandler;
			handler.AddComponent<MultiplayerGameHandler>()._gameSlate = Engine.Prefab("MatchCard");

			// The selected card sits straight ahead of the camera; the others line up to its left
			// (the carousel moves its head only for a negative spacing).
			GameObject selection = new GameObject("MultiplayerSelection");
			selection.tag = Tags.multiplayerSelection;
			selection.transform.position = new Vector3(0, 0, 10);
			MultiplayerSelectCoverFlow coverFlow = selection.AddComponent<MultiplayerSelectCoverFlow>();
			coverFlow.sortTag = matchCardTag;
			coverFlow._itemSpacing = new Vector3(-6, 0, 0);
			coverFlow._moveTime = 6;
			coverFlow._swipeThreshold = 60;
		});
	}

	/// <summary>
	/// A card: header, frame or result line, and four player slots (name, score, picture, turn or
	/// trophy icon); a collider to be touched through the camera.
	/// </summary>
	static void MatchCard(GameObject card)
	{
		card.tag = matchCardTag;
		card.AddComponent<GameIDScript>();
		card.AddComponent<BoxCollider>().size = new Vector3(4, 6, 0.2f);
		CardPart(card, Text.header).AddComponent<MeshRenderer>();
		CardPart(card, Text.initial).AddComponent<TextMesh>();
		for (int i = 1; i <= 4; i++)
		{
			CardPart(card, Text.name + i).AddComponent<TextMesh>();
			CardPart(card, Text.score + i).AddComponent<TextMesh>();
			CardPart(card, Text.image + i).AddComponent<MeshRenderer>();
			CardPart(card, Text.imageState + i).AddComponent<MeshRenderer>();
		}
	}

	static GameObject CardPart(GameObject card, string name)
	{
		GameObject part = new GameObject(name);
		part.transform.parent = card.transform;
		return part;
	}
}
