using UnityEngine;

/// <summary>
/// Puts a bowling ball texture on the ball: the player's chosen ball, or a named one (the
/// computer's). Textures are read from Resources under _textureFolder.
/// </summary>
public class TextureBowlingBall : MonoBehaviour
{
    public string _textureFolder = "BowlingBalls/";

    /// <summary>
    /// The chosen ball's texture is "BowlingBall" and its one-based number.
    /// </summary>
    public string _ballTexturePrefix = "BowlingBall";

    private string _textureName;

    public string TextureName
    {
        get { return _textureName; }
    }

    void Awake()
    {
        ApplyMaterial();
    }

    /// <summary>
    /// Applies the ball in use (BowlingBallInUse, zero based).
    /// </summary>
    public void ApplyMaterial()
    {
        ApplyTexture(_ballTexturePrefix + (PlayerPrefs.GetInt("BowlingBallInUse") + 1));
    }

    public void ApplyTexture(string textureName)
    {
        _textureName = textureName;

        if (GetComponent<Renderer>())
        {
            GetComponent<Renderer>().material.mainTexture = Resources.Load(_textureFolder + textureName) as Texture2D;
        }
    }
}
