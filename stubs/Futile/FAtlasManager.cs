// Stand-in for the Futile 2D framework's atlas manager (FAtlasManager). Not the real Futile: nothing is
// read or drawn; it records what is loaded (every element is a blank placeholder, see FAtlasElement).
using System.Collections.Generic;

public class FAtlasManager
{
	/// <summary>Stand-in extra: atlas and image paths loaded and not unloaded, in load order.</summary>
	public List<string> loadedAtlases = new List<string>();
	/// <summary>Stand-in extra: font names loaded, in load order.</summary>
	public List<string> loadedFonts = new List<string>();

	public void LoadAtlas(string atlasPath)
	{
		if (!loadedAtlases.Contains(atlasPath)) loadedAtlases.Add(atlasPath);
	}

	public void LoadImage(string imagePath)
	{
		LoadAtlas(imagePath);
	}

	public void UnloadAtlas(string atlasPath)
	{
		loadedAtlases.Remove(atlasPath);
	}

	public void LoadFont(string name, string elementName, string configPath, float offsetX, float offsetY)
	{
		if (!loadedFonts.Contains(name)) loadedFonts.Add(name);
	}
}
