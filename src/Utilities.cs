using System;
using System.Collections.Generic;
using UnityEngine;

namespace ActionBowling
{
	/// <summary>
	/// Scene lookups, carousel points and the versus-computer (survival) ladder.
	/// The challengers come from Resources/ChallengerProfiles.json, a list of profiles in ladder
	/// order; a challenger is known by its name.
	/// </summary>
	public static class Utilities
	{
		private const string ProfilesResource = "ChallengerProfiles";

		/// <summary>
		/// Active objects with the tag, ordered by name (pins Pin01..Pin10, score boards, cards).
		/// </summary>
		public static GameObject[] FindGameObjectsWithTagAndSortByName(string tag)
		{
			GameObject[] found = GameObject.FindGameObjectsWithTag(tag);
			Array.Sort(found, delegate(GameObject a, GameObject b) { return string.CompareOrdinal(a.name, b.name); });
			return found;
		}

		/// <summary>
		/// Carousel slots for n evenly laid-out items: 2n - 1 points. Point n - 1 + i is item i's
		/// own position, the n - 1 points before it continue the row the other way, so a
		/// carousel whose head index is h moves item i to point h + i.
		/// </summary>
		public static Vector3[] SetupLerpPoints(GameObject[] items)
		{
			int count = items.Length;
			if (count == 0)
			{
				return new Vector3[0];
			}

			Vector3 first = items[0].transform.position;
			Vector3[] points = new Vector3[count * 2 - 1];
			for (int i = 0; i < count; i++)
			{
				Vector3 position = items[i].transform.position;
				points[count - 1 + i] = position;
				points[count - 1 - i] = first - (position - first);
			}
			return points;
		}

		public static Vector3[] SetupLerpPoints(List<GameObject> items)
		{
			return SetupLerpPoints(items.ToArray());
		}

		/// <summary>
		/// The profile of the named challenger, or null when there is none.
		/// </summary>
		public static TinyJSON.Variant PlayerProfile(string name)
		{
			TinyJSON.Variant profiles = LoadProfiles();
			for (int i = 0; i < profiles.Count; i++)
			{
				if ((string)profiles[i][JSONKeys.name] == name)
				{
					return profiles[i];
				}
			}
			return null;
		}

		/// <summary>
		/// The first time only (no ordering saved): saves the challengers' order from the profiles
		/// file and starts the ladder at the first challenger on the easiest difficulty.
		/// </summary>
		public static void CheckSurvivalSetup()
		{
			if (PlayerPrefsX.GetStringArray(SaveDataTags.survivalOrdering).Length > 0)
			{
				return;
			}

			TinyJSON.Variant profiles = LoadProfiles();
			string[] ordering = new string[profiles.Count];
			for (int i = 0; i < ordering.Length; i++)
			{
				ordering[i] = (string)profiles[i][JSONKeys.name];
			}

			PlayerPrefsX.SetStringArray(SaveDataTags.survivalOrdering, ordering);
			PlayerPrefs.SetInt(SaveDataTags.survivialModeLevel, 0);
			PlayerPrefs.SetInt(SaveDataTags.survivalDifficulty, 0);
		}

		/// <summary>
		/// Keeps the saved level within the ordering (lastIndex is its last index): past the last
		/// challenger the ladder starts again at the first one, a difficulty higher, up to the
		/// hardest difficulty every profile has an averageScore for.
		/// </summary>
		public static void CheckCurrentLevel(int lastIndex)
		{
			int level = PlayerPrefs.GetInt(SaveDataTags.survivialModeLevel);

			if (level > lastIndex)
			{
				level = 0;
				int difficulty = PlayerPrefs.GetInt(SaveDataTags.survivalDifficulty) + 1;
				PlayerPrefs.SetInt(SaveDataTags.survivalDifficulty, Mathf.Min(difficulty, HardestDifficulty()));
			}
			else if (level < 0)
			{
				level = 0;
			}

			PlayerPrefs.SetInt(SaveDataTags.survivialModeLevel, level);
		}

		private static int HardestDifficulty()
		{
			TinyJSON.Variant profiles = LoadProfiles();
			int levels = int.MaxValue;
			for (int i = 0; i < profiles.Count; i++)
			{
				levels = Mathf.Min(levels, profiles[i][JSONKeys.averageScore].Count);
			}
			return levels == int.MaxValue ? 0 : levels - 1;
		}

		private static TinyJSON.Variant LoadProfiles()
		{
			TextAsset file = Resources.Load(ProfilesResource) as TextAsset;
			return TinyJSON.JSON.Load(file.text);
		}
	}
}
