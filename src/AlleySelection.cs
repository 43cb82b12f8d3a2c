/*
 * Retextures the alley parts for the chosen alley theme. Each of the eight tags in tagGroup is
 * paired by index with one texture path from a SetupResourcePath overload. SetupTextures loads
 * that resource and assigns it to the shared material of every object with the tag. ApplyMaterial
 * takes the theme from the saved AlleyInUse preference and runs on Awake, while ApplySurvival
 * takes a theme name instead.
 */
using UnityEngine;
using System.Collections.Generic;
using AlleyCat;

public class AlleySelection : MonoBehaviour
{
	/// <summary>
	/// Filled by ApplyMaterial or ApplySurvival, with one Resources path for each tagGroup entry.
	/// </summary>
	string[] textureResource;
	/// <summary>
	/// Order matters: entry i is textured with textureResource[i], so both arrays must stay eight
	/// long and in the same order. For example, AlleyFloor at index 5 gets the Reflection texture.
	/// </summary>
	readonly string[] tagGroup = {
		"AlleyBackground",
		"AlleyBackgroundBottom",
		"AlleyBackgroundTop",
		"AlleyBackPanel",
		"AlleyGutter",
		"AlleyFloor",
		"AlleyUnder",
		"AlleySideWall"
	};

	/// <summary>
	/// The values run from 0 to 9 in declaration order and are matched against the saved AlleyInUse
	/// integer. Reordering or inserting a member therefore changes which alley a saved value loads.
	/// </summary>
	enum Selected
	{
		Classic,
		Neptune,
		Craft,
		Sweet,
		Throne,
		MayanTemple,
		NightCity,
		TheGate,
		Snow,
		Invasion
	}
	
	/// <summary>
	/// Awake applies the saved alley as the object loads, ahead of any Start calls.
	/// </summary>
	void Awake ()
	{
		ApplyMaterial ();
	}

	public void ApplyMaterial ()
	{
		// Requests the unloading of assets that are no longer referenced, such as the previous
		// alley's textures, before the new ones are loaded.
		Resources.UnloadUnusedAssets ();
		textureResource = SetupResourcePath ();
		for (var i = 0; i < tagGroup.Length; i++) {
			SetupTextures (tagGroup [i], textureResource [i]);
		}
	}
	
	/// <summary>
	/// Uses the same steps as ApplyMaterial, but the theme comes from the alley name passed in
	/// rather than from PlayerPrefs.
	/// </summary>
	public void ApplySurvival (string alley)
	{
		Resources.UnloadUnusedAssets ();
		textureResource = SetupResourcePath (alley);
		for (var i = 0; i < tagGroup.Length; i++) {
			SetupTextures (tagGroup [i], textureResource [i]);
		}
	}
	
	static Dictionary<string, int> alleyLookup;
	
	/// <summary>
	/// Loads the texture once per matching object and assigns it to sharedMaterial, so every
	/// renderer sharing that material changes as well. A missing path, or a resource that is not a
	/// Texture2D, assigns null.
	/// </summary>
	void SetupTextures (string tag, string textureLocation)
	{
		foreach (GameObject alleyObj in GameObject.FindGameObjectsWithTag(tag)) {
			//Before applying the texture to the object, we need to ensure that the object is not a pickable floor!
			if(!alleyObj.name.Contains("PickableFloor"))
			{
				// Every tagged object other than a pickable floor needs a Renderer here.
				alleyObj.GetComponent<Renderer>().sharedMaterial.mainTexture = Resources.Load(textureLocation) as Texture2D;
			}
		}
	}
	
	/// <summary>
	/// Maps the saved AlleyInUse preference (0, Classic, when unset) to the eight texture paths.
	/// Any value outside the enum falls to default, which is also the Classic set; a saved 3, for
	/// example, gives Sweet.
	/// </summary>
	string[] SetupResourcePath ()
	{
		string[] resource = new string[0];
		switch (PlayerPrefs.GetInt ("AlleyInUse")) {
		case (int)Selected.Classic:
			resource = new[] {
				"Classic/ClassicTop",
				"Classic/ClassicBottom",
				"Classic/ClassicTop",
				"AlleyBackPanel",
				"Classic/ClassicGutter",
				"Reflection",
				"Classic/ClassicLane",
				"AlleySidewall"
			};
			break;
		// Neptune, Sweet and NightCity reuse Classic/ClassicTop for the AlleyBackground slot but
		// use their own top texture for AlleyBackgroundTop.
		case (int)Selected.Neptune:
			resource = new[] {
				"Classic/ClassicTop",
				"Neptune/NeptuneBottom",
				"Neptune/NeptuneTop",
				"AlleyBackPanel",
				"Neptune/NeptuneGutter",
				"Reflection",
				"Neptune/NeptuneLane",
				"AlleySidewall"
			};
			break;
		case (int)Selected.Craft:
			resource = new[] {
				"Craft/CraftTop",
				"Craft/CraftBottom",
				"Craft/CraftTop",
				"AlleyBackPanel",
				"Craft/CraftGutter",
				"Reflection",
				"Craft/CraftLane",
				"AlleySidewall"
			};
			break;
		case (int)Selected.Sweet:
			resource = new[] {
				"Classic/ClassicTop",
				"Sweet/SweetBottom",
				"Sweet/SweetTop",
				"AlleyBackPanel",
				"Sweet/SweetGutter",
				"Reflection",
				"Sweet/SweetLane",
				"AlleySidewall"
			};
			break;
		case (int)Selected.Throne:
			resource = new[] {
				"Throne/ThroneTop",
				"Throne/ThroneBottom",
				"Throne/ThroneTop",
				"AlleyBackPanel",
				"Throne/ThroneGutter",
				"Reflection",
				"Throne/ThroneLane",
				"AlleySidewall"
			};
			break;
		case (int)Selected.MayanTemple:
			resource = new[] {
				"MayanTemple/MayanTempleTop",
				"MayanTemple/MayanTempleBottom",
				"MayanTemple/MayanTempleTop",
				"AlleyBackPanel",
				"MayanTemple/MayanTempleGutter",
				"Reflection",
				"MayanTemple/MayanTempleLane",
				"AlleySidewall"
			};
			break;
		case (int)Selected.NightCity:
			resource = new[] {
				"Classic/ClassicTop",
				"NightCity/NightCityBottom",
				"NightCity/NightCityTop",
				"AlleyBackPanel",
				"NightCity/NightCityGutter",
				"Reflection",
				"NightCity/NightCityLane",
				"AlleySidewall"
			};
			break;
		case (int)Selected.TheGate:
			resource = new[] {
				"TheGate/TheGateTop",
				"TheGate/TheGateBottom",
				"TheGate/TheGateTop",
				"AlleyBackPanel",
				"TheGate/TheGateGutter",
				"Reflection",
				"TheGate/TheGateLane",
				"AlleySidewall"
			};
			break;
		case (int)Selected.Snow:
			resource = new[] {
				"Snow/SnowTop",
				"Snow/SnowBottom",
				"Snow/SnowTop",
				"AlleyBackPanel",
				"Snow/SnowGutter",
				"Reflection",
				"Snow/SnowLane",
				"AlleySidewall"
			};
			break;
		case (int)Selected.Invasion:
			resource = new[] {
				"Invasion/InvasionTop",
				"Invasion/InvasionBottom",
				"Invasion/InvasionTop",
				"AlleyBackPanel",
				"Invasion/InvasionGutter",
				"Reflection",
				"Invasion/InvasionLane",
				"AlleySidewall"
			};
			break;
		default:
			resource = new[] {
				"Classic/ClassicTop",
				"Classic/ClassicBottom",
				"Classic/ClassicTop",
				"AlleyBackPanel",
				"Classic/ClassicGutter",
				"Reflection",
				"Classic/ClassicLane",
				"AlleySidewall"
			};
			break;
		}

		return resource;
	}

	/// <summary>
	/// Uses the same mapping, keyed by display name. Names must match exactly, including the spaces
	/// in "Mayan Temple" and "Night City", and the "?" key selects the Invasion set. An unknown
	/// name or null gives the Classic set.
	/// </summary>
	string[] SetupResourcePath (string alley)
	{
		string[] resource = new string[0];
		switch (alley) {
		case "Classic":
			resource = new[] {
				"Classic/ClassicTop",
				"Classic/ClassicBottom",
				"Classic/ClassicTop",
				"AlleyBackPanel",
				"Classic/ClassicGutter",
				"Reflection",
				"Classic/ClassicLane",
				"AlleySidewall"
			};
			break;
		case "Neptune":
			resource = new[] {
				"Classic/ClassicTop",
				"Neptune/NeptuneBottom",
				"Neptune/NeptuneTop",
				"AlleyBackPanel",
				"Neptune/NeptuneGutter",
				"Reflection",
				"Neptune/NeptuneLane",
				"AlleySidewall"
			};
			break;
		case "Craft":
			resource = new[] {
				"Craft/CraftTop",
				"Craft/CraftBottom",
				"Craft/CraftTop",
				"AlleyBackPanel",
				"Craft/CraftGutter",
				"Reflection",
				"Craft/CraftLane",
				"AlleySidewall"
			};
			break;
		case "Sweet":
			resource = new[] {
				"Classic/ClassicTop",
				"Sweet/SweetBottom",
				"Sweet/SweetTop",
				"AlleyBackPanel",
				"Sweet/SweetGutter",
				"Reflection",
				"Sweet/SweetLane",
				"AlleySidewall"
			};
			break;
		case "Throne":
			resource = new[] {
				"Throne/ThroneTop",
				"Throne/ThroneBottom",
				"Throne/ThroneTop",
				"AlleyBackPanel",
				"Throne/ThroneGutter",
				"Reflection",
				"Throne/ThroneLane",
				"AlleySidewall"
			};
			break;
		case "Mayan Temple":
			resource = new[] {
				"MayanTemple/MayanTempleTop",
				"MayanTemple/MayanTempleBottom",
				"MayanTemple/MayanTempleTop",
				"AlleyBackPanel",
				"MayanTemple/MayanTempleGutter",
				"Reflection",
				"MayanTemple/MayanTempleLane",
				"AlleySidewall"
			};
			break;
		case "Night City":
			resource = new[] {
				"Classic/ClassicTop",
				"NightCity/NightCityBottom",
				"NightCity/NightCityTop",
				"AlleyBackPanel",
				"NightCity/NightCityGutter",
				"Reflection",
				"NightCity/NightCityLane",
				"AlleySidewall"
			};
			break;
		case "TheGate":
			resource = new[] {
				"TheGate/TheGateTop",
				"TheGate/TheGateBottom",
				"TheGate/TheGateTop",
				"AlleyBackPanel",
				"TheGate/TheGateGutter",
				"Reflection",
				"TheGate/TheGateLane",
				"AlleySidewall"
			};
			break;
		case "Snow":
			resource = new[] {
				"Snow/SnowTop",
				"Snow/SnowBottom",
				"Snow/SnowTop",
				"AlleyBackPanel",
				"Snow/SnowGutter",
				"Reflection",
				"Snow/SnowLane",
				"AlleySidewall"
			};
			break;
		case "?":
			resource = new[] {
				"Invasion/InvasionTop",
				"Invasion/InvasionBottom",
				"Invasion/InvasionTop",
				"AlleyBackPanel",
				"Invasion/InvasionGutter",
				"Reflection",
				"Invasion/InvasionLane",
				"AlleySidewall"
			};
			break;
		default:
			resource = new[] {
				"Classic/ClassicTop",
				"Classic/ClassicBottom",
				"Classic/ClassicTop",
				"AlleyBackPanel",
				"Classic/ClassicGutter",
				"Reflection",
				"Classic/ClassicLane",
				"AlleySidewall"
			};
			break;
		}
		
		return resource;
	}
}
