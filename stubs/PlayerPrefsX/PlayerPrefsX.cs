// Stand-in for PlayerPrefsX (the community PlayerPrefs extension: bools and arrays over PlayerPrefs).
// A stand-in, not the original: bools are stored as int 1/0, arrays in one PlayerPrefs string of this
// stand-in's own plain encoding (ints "1,2,3"; strings each as "<length>:<text>").
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
		return true;
	}

	// A missing key gives false.
	public static bool GetBool(string name)
	{
		return PlayerPrefs.GetInt(name, 0) == 1;
	}

	public static bool SetIntArray(string key, int[] intArray)
	{
		string[] parts = new string[intArray == null ? 0 : intArray.Length];
		for (int i = 0; i < parts.Length; i++)
			parts[i] = intArray[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
		PlayerPrefs.SetString(key, string.Join(",", parts));
		return true;
	}

	// A missing or unreadable key gives an empty array.
	public static int[] GetIntArray(string key)
	{
		string text = PlayerPrefs.GetString(key, "");
		if (text.Length == 0)
			return new int[0];
		string[] parts = text.Split(',');
		int[] result = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			if (!int.TryParse(parts[i], System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out result[i]))
				return new int[0];
		}
		return result;
	}

	public static bool SetStringArray(string key, string[] stringArray)
	{
		StringBuilder sb = new StringBuilder();
		if (stringArray != null)
		{
			foreach (string s in stringArray)
			{
				string item = s ?? "";
				sb.Append(item.Length).Append(':').Append(item);
			}
		}
		PlayerPrefs.SetString(key, sb.ToString());
		return true;
	}

	// A missing or unreadable key gives an empty array.
	public static string[] GetStringArray(string key)
	{
		string text = PlayerPrefs.GetString(key, "");
		List<string> result = new List<string>();
		int pos = 0;
		while (pos < text.Length)
		{
			int colon = text.IndexOf(':', pos);
			int length;
			if (colon < 0 || !int.TryParse(text.Substring(pos, colon - pos), out length) || length < 0 || colon + 1 + length > text.Length)
				return new string[0];
			result.Add(text.Substring(colon + 1, length));
			pos = colon + 1 + length;
		}
		return result.ToArray();
	}
}
