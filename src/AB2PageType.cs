/// <summary>
/// Every page FutileMain can show. None comes first so that the default value differs from any
/// real page, and the first GoToPage is never skipped as "already shown".
/// </summary>
public enum AB2PageType
{
	None,
	TitlePage,
	InGamePage,
	Practice,
	AlleyBallSelectPage,
	BowlingWithFriendsPage,
	VSComputerPage,
	SurvivalModePage,
	VirtualLeaguePage,
	VLFinalPage,
	StatisticsPage,
	PassAndPlayPage,
	NetworkGame,
	InGameHelp,
	InGamePausePage,
	StorePage,
	SettingPage,
	InfoPage,
	AchievementsPage,
	HelpPage,
	PurchaseWindowPage,
	GameOver,
	GameOverPP
}
