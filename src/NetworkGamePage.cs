/*
 * Additively loads the Multiplayer scene and puts a NewGameCenterMenu prefab instance into it.
 * When the player goes back, it destroys every GameIDScript object, the multiplayer game handler
 * and the named menu objects.
 */
using UnityEngine;

public class NetworkGamePage : AB2Page
{
    public NetworkGamePage()
    {
        Application.LoadLevelAdditiveAsync("Multiplayer");
        NativeWrapper.HideAd();
    }

    public override void Start()
    {
        GameObject gameCenterMenu = UnityEngine.Object.Instantiate(Resources.Load("NewGameCenterMenu", typeof(GameObject)))
                                    as GameObject;
        // Instantiate appends "(Clone)" to the name. The back handler finds the object by this
        // exact name.
        gameCenterMenu.name = "NewGameCenterMenu"; //remove (Clone)

        //background back button
        BackButton backButton = new BackButton();
        AddChild(backButton);
        backButton.Button.SignalRelease += HandleCarouselOnButtonRelease;
    }

    private void HandleCarouselOnButtonRelease(FButton button)
    {
        GameIDScript[] allObjects =
            UnityEngine.Object.FindObjectsOfType(typeof(GameIDScript)) as GameIDScript[];
        foreach (GameIDScript obj in allObjects)
        {
            // DestroyImmediate removes each object at once, not at the end of the frame.
            UnityEngine.Object.DestroyImmediate(obj.gameObject);
        }

        FutileMain.instance.DestroyGameObject(GameObject.FindGameObjectWithTag(Tags.multiplayerGameHandler));
        FutileMain.instance.DestroyGameObject(GameObject.Find("MultiplayerSelection"));
        FutileMain.instance.DestroyGameObject(GameObject.Find("NewGameCenterMenu"));
    }
}
