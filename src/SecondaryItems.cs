/// <summary>
/// Buttons of the small menu row under the main buttons (SecondaryMenuItems).
/// </summary>
public enum SecondaryItems
{
	Store,
	Settings,
	Info,
	Video,
	Achievements
}
