// Stand-in for the localisation library's LanguageManager. A stand-in, not the original library.
// Strings: one JSON object (key -> text) per language, read through Resources from
// Resources/Localization/<two-letter code>.json. A key missing from the loaded language gives the key itself.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

public class LanguageManager
{
	private const string Folder = "Localization/";

	private static LanguageManager _instance;

	private Dictionary<string, string> _strings;
	private string _language;

	public static LanguageManager Instance
	{
		get
		{
			if (_instance == null)
				_instance = new LanguageManager();
			return _instance;
		}
	}

	// Two-letter code of the machine's UI culture; "en" for the invariant culture.
	public string GetSystemLanguage()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		string code = culture.TwoLetterISOLanguageName;
		if (string.IsNullOrEmpty(code) || code == "iv")
			return "en";
		return code;
	}

	// A language is supported when its strings file exists.
	public bool IsLanguageSupported(string languageCode)
	{
		return Load(languageCode) != null;
	}

	// Loads the strings of a supported language; an unsupported one leaves the current language as it is.
	public void ChangeLanguage(string languageCode)
	{
		TextAsset asset = Load(languageCode);
		if (asset == null)
			return;
		Dictionary<string, string> strings = JsonSerializer.Deserialize<Dictionary<string, string>>(asset.text);
		_strings = strings ?? new Dictionary<string, string>();
		_language = languageCode;
	}

	// English is loaded when no language was chosen yet.
	public string GetString(string key)
	{
		if (_strings == null)
			ChangeLanguage("en");
		string text;
		if (key != null && _strings != null && _strings.TryGetValue(key, out text))
			return text;
		return key;
	}

	private static TextAsset Load(string languageCode)
	{
		if (string.IsNullOrEmpty(languageCode))
			return null;
		return Resources.Load(Folder + languageCode) as TextAsset;
	}
}
