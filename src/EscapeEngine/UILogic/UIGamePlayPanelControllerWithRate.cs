/*
 * At Start, decides whether GameManager should ask for a rating. The request is set only when the
 * player has not rated and the current level is index 3 or 7 of pack 0, above the last level
 * recorded. Both values persist in PlayerPrefs, and each getter stores and saves a 0 default when
 * its key is absent.
 */
using UnityEngine;
namespace EscapeEngine.UILogic
{
	/// <summary>
	/// Class for controlling game play panel.
	/// </summary>
	public class UIGamePlayPanelControllerWithRate : UIGamePlayPanelController {

		private bool rateAlertCreated=false;
		private GameObject rateAlert;

		private void Start() {
			// Because WasRate is checked first, NeedToShowRateMenu, which records the level, runs
			// only while no rating was given.
			if(!WasRate&&NeedToShowRateMenu()) {
				MonoSingleton<GameManager>.Instance.NeedRate = true;
			}else{
				MonoSingleton<GameManager>.Instance.NeedRate = false;
			}
		}

		private bool NeedToShowRateMenu() {
			bool canShow = false;
			if(MonoSingleton<PackConfigManager>.Instance.ActualPackIndex==0) {
				if(MonoSingleton<PackConfigManager>.Instance.ActualLevelIndex==3||MonoSingleton<PackConfigManager>.Instance.ActualLevelIndex==7) {
					canShow = true;
				}
			}
			if(canShow) {
				if(LastRatedLevel>=MonoSingleton<PackConfigManager>.Instance.ActualLevelIndex) {
					canShow = false;
				}else{
					// Recording the level lets level 7 still qualify after 3, while replaying 3
					// later does not.
					LastRatedLevel = MonoSingleton<PackConfigManager>.Instance.ActualLevelIndex;
				}
			}
			return canShow;
		}

		public static bool WasRate {
			get {
				if(!PlayerPrefs.HasKey("WasRate")) {
					PlayerPrefs.SetInt("WasRate",0);
					PlayerPrefs.Save();
				}
				return PlayerPrefs.GetInt("WasRate")==0?false:true;
			}set {
				if(value) {
					PlayerPrefs.SetInt("WasRate",1);
				}else{
					PlayerPrefs.SetInt("WasRate",0);
				}
				PlayerPrefs.Save();
			}
		}

		public static int LastRatedLevel {
			get {
				if(!PlayerPrefs.HasKey("LastRateLevel")) {
					PlayerPrefs.SetInt("LastRateLevel",0);
					PlayerPrefs.Save();
				}
				return PlayerPrefs.GetInt("LastRateLevel");
			}
			set {
				PlayerPrefs.SetInt("LastRateLevel",value);
				PlayerPrefs.Save();
			}
		}
	}
}
