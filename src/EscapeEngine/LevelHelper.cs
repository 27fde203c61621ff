using System;
using UnityEngine;

namespace EscapeEngine
{
	/// <summary>
	/// Saves and restores the level being played and moves the player through the levels.
	/// </summary>
	public class LevelHelper
	{
		private UserData userData;

		/// <summary>
		/// Reads UserData and makes its saved level, a full index, the actual level.
		/// </summary>
		public void LoadUserData()
		{
			userData = SettingsSystem.UserSettings.Get<UserData>();
			PackConfigManager packs = MonoSingleton<PackConfigManager>.Instance;
			if (packs.GetPackIndexByFullIndex(userData.SavedLevelIndex) >= 0)
			{
				packs.SetActualPackByFullIndex(userData.SavedLevelIndex);
				packs.SetActualIndexByFull(userData.SavedLevelIndex);
			}
		}

		/// <summary>
		/// Writes the full index of the actual level (the saved one is kept while no level runs),
		/// then the packs.
		/// </summary>
		public void SaveUserData()
		{
			PackConfigManager packs = MonoSingleton<PackConfigManager>.Instance;
			if (packs.GetActualLevel() != null)
			{
				userData.SavedLevelIndex = packs.GetFullIndex(packs.ActualPackIndex, packs.ActualLevelIndex);
			}
			SettingsSystem.UserSettings.Set<UserData>(userData);
			packs.SavePacks();
		}

		/// <summary>
		/// Completes the actual level, opens the next level if it is closed in an open pack, and
		/// saves.
		/// </summary>
		public void WinLevel()
		{
			PackConfigManager packs = MonoSingleton<PackConfigManager>.Instance;
			GameLevel level = packs.GetActualLevel();
			if (level != null)
			{
				level.CurrentLevelState = LevelState.Level_Complete;
				int nextIndex = packs.GetFullIndex(packs.ActualPackIndex, packs.ActualLevelIndex) + 1;
				GamePack nextPack = packs.GetPackByIndex(packs.GetPackIndexByFullIndex(nextIndex));
				if (nextPack != null && nextPack.IsPackOpen)
				{
					GameLevel nextLevel = nextPack.GetLevelByIndex(packs.GetLevelIndexByFullIndex(nextIndex));
					if (nextLevel.CurrentLevelState == LevelState.Level_Close)
					{
						nextLevel.CurrentLevelState = LevelState.Level_Open;
					}
				}
			}
			SaveUserData();
		}

		/// <summary>
		/// Past the last level winGame runs; a next level in a pack that is not open runs lockPack;
		/// an open or complete next level becomes the actual one, the load screen shows and its
		/// scene loads; otherwise fail runs.
		/// </summary>
		public void LoadNextLevel(Action winGame, Action lockPack, Action fail, GameObject loadScreen)
		{
			PackConfigManager packs = MonoSingleton<PackConfigManager>.Instance;
			int nextIndex = packs.GetFullIndex(packs.ActualPackIndex, packs.ActualLevelIndex) + 1;
			if (nextIndex >= packs.GetFullLevelList().Count)
			{
				winGame();
				return;
			}
			if (!packs.GetPackByIndex(packs.GetPackIndexByFullIndex(nextIndex)).IsPackOpen)
			{
				lockPack();
				return;
			}
			GameLevel nextLevel = packs.GetFullLevelList()[nextIndex];
			if (nextLevel.CurrentLevelState != LevelState.Level_Open && nextLevel.CurrentLevelState != LevelState.Level_Complete)
			{
				fail();
				return;
			}
			packs.SetActualPackByFullIndex(nextIndex);
			packs.SetActualIndexByFull(nextIndex);
			SaveUserData();
			loadScreen.SetActive(true);
			Application.LoadLevel(nextLevel.LevelSceneName);
		}
	}
}
