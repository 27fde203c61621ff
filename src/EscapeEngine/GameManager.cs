/*
 * Keeps one persistent game-wide object that sets up localization, purchases, audio, saved level
 * data, promotions and ads when it initializes, then serves as the shared access point for them.
 * The ad switch is stored in user preferences, and listeners are told when it flips. It also
 * answers purchase and reachability queries, plays walkthrough videos and saves level data when
 * the application is paused.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Boomlagoon.JSON;
using Kontagent;
using EscapeEngine.UILogic;
using Facebook.MiniJSON;
using Soomla;
using Soomla.Highway;

namespace EscapeEngine
{
public sealed class GameManager : MonoSingleton<GameManager>
{
	#region Events
	/// <summary>
	/// Raised by the bIsAdsEnabled setter only when the stored value actually changes, not on every
	/// assignment.
	/// </summary>
	public event Action OnAdChanged;
	#endregion
	
	#region Variables
	private AudioManager _audioManager;
	public int forcedUIStartLevelIndex = -1;

	private PurchaseHelper _purchaseHelper;
	public PurchaseHelper PurchaseHelper
	{
		get { return _purchaseHelper; }
	}

	public bool bIsAdsEnabled
	{
		get
		{
			UserPrefs prefs = SettingsSystem.UserSettings.Get<UserPrefs>();
			return prefs.IsAdEnable;
		}
		// Writes the flag back to user settings before notifying, so OnAdChanged listeners already
		// read the new value through the getter.
		set
		{
			UserPrefs prefs = SettingsSystem.UserSettings.Get<UserPrefs>();
			bool isEventNeeded = false;

			if(prefs.IsAdEnable != value)
				isEventNeeded = true;

			prefs.IsAdEnable = value;
			
			SettingsSystem.UserSettings.Set<UserPrefs>(prefs);
			
			// Only disabling hides the banner; enabling does not show it again here.
			if(!prefs.IsAdEnable)
				MoPubController.HideBanner();
			
			if(isEventNeeded && OnAdChanged != null)
				OnAdChanged();
		}
	}

	private bool needRate = false;
	public bool NeedRate
	{
		get
		{
			return needRate;
		}

		set
		{
			needRate = value;
		}
	}

	public VideoAdHelper videoAdHelper;

	public LevelHelper LevelHelper;

	public Dictionary<TransitionMenuType, string> lastTransition;
	
	private int _currentVideoIndex = 0;

	private GameTransitionState _currentTransitionState;
	
	public int CurrentVideoIndex
	{
		get { return _currentVideoIndex; }
		set { _currentVideoIndex = value; }
	}
	public GameTransitionState CurrentTransitionState
	{
		get { return _currentTransitionState; }
	}
	
	public AudioManager AudioManager
	{
		get
		{
			return _audioManager;
		}
	}
	
	private InGameMenuController inGameMenuController;
	public InGameMenuController GameMenuController
	{
		get { return inGameMenuController; }
		set { inGameMenuController = value; }
	}


	#endregion
	
	#region Methods
	
	/// <summary>
	/// Initialize all variables and register all necessary Systems
	/// </summary>
	protected override void Init ()
	{
		// Keeps this object alive across scene loads, so the helpers created below are built once
		// per run.
		DontDestroyOnLoad(gameObject);

		// Determin setings language

		string[] languages = Localization.knownLanguages;

		// Array.IndexOf gives -1 when the system language name is not in the known list; that case
		// falls back to index 0, the first known language.
		int languageIndex = Array.IndexOf(languages, Application.systemLanguage.ToString());

		if(languageIndex == -1)
		{
			languageIndex = 0;
		}

		Localization.language = languages[languageIndex];

		Debug.Log(string.Format("System language: {0}; Localization language: {1}",Application.systemLanguage.ToString(),Localization.language));

		// init infrastructure

		_purchaseHelper = new PurchaseHelper();
		_purchaseHelper.Init();

		

		// Init AudioManager

		_audioManager = new AudioManager();

		LevelHelper = new LevelHelper();
		LevelHelper.LoadUserData();
		
		CustomPromotion.PromotionManager.Init();

		UserPrefs prefs = SettingsSystem.UserSettings.Get<UserPrefs>();
		// Background music starts playing only when the saved preference does not mute it.
		_audioManager.SetBackgroundSound("loop1", !prefs.MuteMusic );
		this._audioManager.MuteMusic = prefs.MuteMusic;
		this._audioManager.MuteSFX = prefs.MuteSFX;

		// Every transition type listed here starts out pointing back to "StartMenu".
		lastTransition = new Dictionary<TransitionMenuType, string>();
		lastTransition.Add(TransitionMenuType.transition_Bonus, "StartMenu");
		lastTransition.Add(TransitionMenuType.transition_Rate, "StartMenu");
		lastTransition.Add(TransitionMenuType.transition_HowToPlay, "StartMenu");
		lastTransition.Add(TransitionMenuType.transition_Walkthroughs, "StartMenu");
		lastTransition.Add(TransitionMenuType.transition_WatchVideo, "StartMenu");
		lastTransition.Add(TransitionMenuType.transition_MoreGamesAndroid, "StartMenu");

		MonoSingleton<ReachabilityManager>.Instance.Update();

		// ShowBanner does nothing while ads are off.
		MoPubController.ShowBanner();

		videoAdHelper =  new VideoAdHelper();
	}
	
	/// <summary>
	/// Maps the local ID to a store ID for each item and reports true only when a matching item has
	/// a purchase count above zero. If nothing matches, the result is false.
	/// </summary>
	public bool IsItemPurchased(PurchaseIDType localID)
	{
		foreach (PurchasableItem pi in PurchaseHelper.GetAllPurchaseItems())
		{
			if (PurchaseHelper.GetIDFromPurchaseIDType(localID) == pi.Id)
			{
				if( Unibiller.GetPurchaseCount(pi.Id) > 0 )
				{
					return true;
				}
			}

		}
		return false;
	}

	public void SaveGameParameters()
	{
		LevelHelper.SaveUserData();
	}

	/// <summary>
	/// Unity calls this with true when the app goes to the background, which is when level data is
	/// saved. On resume nothing happens.
	/// </summary>
	public void OnApplicationPause( bool isPaused )
	{
		if (isPaused)
		{
			SaveGameParameters();
		}
	}
	
	public void OnLevelWasLoaded()
	{
		if(_currentTransitionState != GameTransitionState.None)
		{
			return;
		}
	}

	public void SwitchToGameTransitionState(GameTransitionState state)
	{
		_currentTransitionState = state;
	}
	
	public void PlayVideoWithParameters(int currentVideoIndex , bool autoPlay , bool autoClose)
	{
		WalkthroughLinks walkthroughLinks = SettingsSystem.ApplicationSettings.Get<WalkthroughLinks>();
		// The index selects a link from the walkthrough settings, so it must be a valid position
		// in Links.
		string link = walkthroughLinks.Links[currentVideoIndex];
		
		JSONObject optionalParams = new JSONObject();
		optionalParams.Add("AutoPlay", autoPlay);
		optionalParams.Add("AutoClose", autoClose);
		ELVEVIO.ELVEVIO_YouTube.PlayVideo(link, optionalParams);
	}

	/// <summary>
	/// Check IsInternetAvailable and Handle error
	/// </summary>
	public void IsInternetAvailable(Action successCallbackHandler , Action errorCallbackHandler)
	{
		// Runs the success callback only when the status is Reachable and the error callback only
		// when it is NotReachable; for any other status neither runs. Null callbacks are skipped.
		if (MonoSingleton<ReachabilityManager>.Instance.CurrentReachabilityStatus == ReachabilityConstants.ReachabilityStatus.Reachable) 
		{
			if (successCallbackHandler != null)
				successCallbackHandler();
		}
		else if (MonoSingleton<ReachabilityManager>.Instance.CurrentReachabilityStatus == ReachabilityConstants.ReachabilityStatus.NotReachable) 
		{
			if (errorCallbackHandler != null)
				errorCallbackHandler();
		}
	}
	
	#endregion
}
}
