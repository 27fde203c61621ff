/*
 * Collects the fixed strings the game looks things up by: scene and panel names, two marker values
 * for level progression, resource prefab paths, sound names, and the keys and folder names used
 * for save data. Nothing here changes at runtime.
 */
using UnityEngine;

public class GameConstants
{
	// Scene constants
	public const string SceneStartMenu = "StartMenu";
	public const string SceneSelectLevel = "SelectLevelMenu";
	public const string SceneBonusMenu = "BonusMenu";
	public const string SceneOptionsMenu = "OptionsMenu";
	public const string SceneGameplayOptionsMenu = "GameplayOptionsMenu";
	public const string SceneHowToPlayMenu = "HowToPlayMenu";
	public const string SceneMoreGamesMenu = "MoreGamesMenu";
	public const string SceneHelpMenu = "HelpMenu";
	public const string SceneRateMenu = "RateMenu";
	public const string SceneWalkthroughsMenu = "WalkthroughsMenu";
	public const string SceneWatchVideoMenu = "WatchVideoMenu";
	
	// Panel constants
	public const string PanelLockNextLevelMenu = "LockNextLevelMenu";
	public const string PanelWinGameMenu = "WinGameMenu";
	
	// Static scene names.
	public const string SceneNextLevelFlag = "[Next Level]";
	public const string SceneCompleteGameFlag = "[Win all Game]";
	
	// Constants keys for save/load game status
	public const string FlagRateMeInScene = "RateMeInScene";
	
	// Rate me ui constants
	public static readonly string RateMePrefabPath = "RateMe/RateMeUI";
	public static readonly string RateMeCloseAction = "CloseAndContinueGame";

	// Loading prefab path
	public static readonly string LoadingPrefabName = "Alerts/LoadingPrefab";

	// Alert prefab path
	public static readonly string AlertPrefabName = "Alerts/AlertPrefab";

	// Sharing prefab path
	public static readonly string FacebookSharingPrefabName = "Alerts/FacebookResultPrefab";
	
	/// <summary>
	/// Ends in a slash so a video id can be appended directly.
	/// </summary>
	public static readonly string kYouTubePrefix = "http://youtu.be/";
	
	// Sound constants
	public const string BackgroundSound = "loop1";
	public const string TapSFX = "Tap the screen";
	
	// Save data constants
	public const string kId = "ID";
	public const string kState = "State";
	public const string kPosition = "Position";
	public const string kRotation = "Rotation";
	public const string kActive = "Active";
	public const string kVisible = "Visible";
	
	/// <summary>
	/// Folder names that group saved data by kind.
	/// </summary>
	public const string kInventoryFolder = "Inventory";
	public const string kInventoryObjectsFolder = "InventoryObjects";
	public const string kGameplayObjectsFolder = "GameplayObjects";
	public const string kMinigamesFolder = "Minigames";	
	public const string kProfileFolder = "Profile";
	
	public const string kGameplayObjectName = "Gameplay_Object";
	public const string kInventoryObjectName = "Inventory_Object";
	/// <summary>
	/// Because this is static readonly rather than const, its value is read at runtime instead of
	/// being copied into callers at compile time.
	/// </summary>
	public static readonly string kLevelIconName = "IconLevel";	
}
