/// <summary>
/// The game's common enums, for all to use (beside CommonEnums in CatLib.cs). A field left unset
/// holds the first member.
/// </summary>
public enum PurchaseIDType
{
	Default,
	Pack1,
	Pack2,
	AllPacks,
	RemoveAds
}

public enum LevelState
{
	Level_Lock,
	Level_Close,
	Level_Open,
	Level_Complete
}

public enum TransitionMenuType
{
	transition_Bonus,
	transition_HowToPlay,
	transition_MoreGamesAndroid,
	transition_Rate,
	transition_Walkthroughs,
	transition_WatchVideo
}

public enum GameTransitionState
{
	None,
	MainMenu
}

public enum UIMiniMenuState
{
	state_Close,
	state_Loading,
	state_Purchased,
	state_Error,
	state_InternetError
}

public enum UIPackState
{
	pack_Lock,
	pack_Purchased
}

public enum UIPackageInState
{
	packageIn_Lock,
	packageIn_Purchased
}

public enum UILevelState
{
	level_Lock,
	level_Close,
	level_Open,
	level_Complete
}

public enum UIWalkthroughsState
{
	walkthroughs_Lock,
	walkthroughs_Close,
	walkthroughs_Open,
	walkthroughs_Complete,
	walkthroughs_Free
}

public enum SequenceType
{
	Ascending,
	Descending,
	PingPong
}

public enum Platforms
{
	Android
}
