/*
 * Records the current level as won, then moves the player to the scene named by LevelName. Invoke
 * may first open a rate window with BaseLevelLoading as its callback; otherwise it loads directly.
 * BaseLevelLoading creates a loading screen that the three handlers share, and each handler hides
 * it before opening a menu or falling back to StartMenu.
 */
using System;
using EscapeEngine.Utils;
using UnityEngine;
using Object = UnityEngine.Object;
namespace EscapeEngine
{
	[Serializable]
	public class LoadLevelAction : GameplayAction
	{
		[SerializeField]
		public string LevelName;

		private GameObject loadScreen;

		public override void Invoke()
		{
			MonoSingleton<GameManager>.Instance.LevelHelper.WinLevel();
			if (MonoSingleton<GameManager>.Instance.NeedRate && MonoSingleton<GameManager>.Instance.GameMenuController != null)
			{
				// The rate entry in lastTransition is set before the window opens.
				MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Rate] = "RateMeInScene";
				MonoSingleton<GameManager>.Instance.GameMenuController.OpenRateMeWindow(BaseLevelLoading);
			}
			else
			{
				BaseLevelLoading();
			}
		}

		private void BaseLevelLoading()
		{
			// loadScreen must be created before any branch runs, because every handler calls
			// SetActive on it.
			loadScreen = Object.Instantiate(Resources.Load(GameConstants.LoadingPrefabName, typeof(GameObject))) as GameObject;
			// The two bracketed values are markers; any other value is treated as a scene name.
			if (LevelName.Equals("[Win all Game]"))
			{
				WinGameHandler();
			}
			else if (LevelName.Equals("[Next Level]"))
			{
				// The three handlers are passed as callbacks, so LevelHelper decides which outcome
				// follows.
				MonoSingleton<GameManager>.Instance.LevelHelper.LoadNextLevel(WinGameHandler, LockPackHandler, FailHandler, loadScreen);
			}
			else
			{
				// A scene name maps to a full index, which is then split into a pack index and a
				// level index within that pack.
				int fullIndexBySceneName = MonoSingleton<PackConfigManager>.Instance.GetFullIndexBySceneName(LevelName);
				int packIndexByFullIndex = MonoSingleton<PackConfigManager>.Instance.GetPackIndexByFullIndex(fullIndexBySceneName);
				if (!MonoSingleton<PackConfigManager>.Instance.GetPackByIndex(packIndexByFullIndex).IsPackOpen)
				{
					LockPackHandler();
				}
				else
				{
					GameLevel levelByIndex = MonoSingleton<PackConfigManager>.Instance.GetPackByIndex(packIndexByFullIndex).GetLevelByIndex(MonoSingleton<PackConfigManager>.Instance.GetLevelIndexByFullIndex(fullIndexBySceneName));
					// Only open or completed levels load; any other state sends the player to
					// StartMenu through FailHandler.
					if (levelByIndex.CurrentLevelState == LevelState.Level_Complete || levelByIndex.CurrentLevelState == LevelState.Level_Open)
					{
						loadScreen.SetActive(true);
						Application.LoadLevel(LevelName);
					}
					else
					{
						FailHandler();
					}
				}
			}
		}

		private void FailHandler()
		{
			loadScreen.SetActive(false);
			Application.LoadLevel("StartMenu");
		}

		private void WinGameHandler()
		{
			loadScreen.SetActive(false);
			if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
			{
				MonoSingleton<GameManager>.Instance.GameMenuController.OpenMenu("WinGameMenu", false);
			}
			else
			{
				Application.LoadLevel("StartMenu");
			}
		}

		private void LockPackHandler()
		{
			loadScreen.SetActive(false);
			if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
			{
				MonoSingleton<GameManager>.Instance.GameMenuController.OpenMenu("LockNextLevelMenu", false);
			}
			else
			{
				Application.LoadLevel("StartMenu");
			}
		}
	}
}
