/// <summary>
/// Keys of a challenger profile in Resources/ChallengerProfiles.json.
/// </summary>
public static class JSONKeys
{
	/// <summary>
	/// Each value is spelled exactly like its constant's name, case included, so the profile JSON
	/// must use these camel-case keys.
	/// </summary>
	public const string image = "image";
	public const string icon = "icon";
	public const string name = "name";
	public const string age = "age";
	public const string from = "from";
	public const string averageScore = "averageScore";
	public const string favouriteAlley = "favouriteAlley";
	public const string ballImage = "ballImage";
	public const string ballOfChoice = "ballOfChoice";
}
