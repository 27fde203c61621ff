using System.Collections.Generic;
using UnityEngine;

namespace EscapeEngine
{
	/// <summary>
	/// Holds the packs read from UserSettings and the pack and level being played. A full index
	/// counts levels across all packs in order: pack 0's levels first, then pack 1's, and so on.
	/// </summary>
	public class PackConfigManager : MonoSingleton<PackConfigManager>
	{
		private GamePacks gamePacks;

		// -1 while no level runs.
		public int ActualPackIndex = -1;
		public int ActualLevelIndex = -1;

		protected override void Init()
		{
			DontDestroyOnLoad(gameObject);
			gamePacks = SettingsSystem.UserSettings.Get<GamePacks>();
		}

		public void SavePacks()
		{
			SettingsSystem.UserSettings.Set<GamePacks>(gamePacks);
		}

		public int GetPacksCount()
		{
			return gamePacks.Packs.Count;
		}

		/// <summary>
		/// Null for an index outside the packs.
		/// </summary>
		public GamePack GetPackByIndex(int index)
		{
			if (index < 0 || index >= gamePacks.Packs.Count)
			{
				return null;
			}
			return gamePacks.Packs[index];
		}

		public GameLevel GetActualLevel()
		{
			GamePack pack = GetPackByIndex(ActualPackIndex);
			return pack == null ? null : pack.GetLevelByIndex(ActualLevelIndex);
		}

		public List<GameLevel> GetFullLevelList()
		{
			List<GameLevel> levels = new List<GameLevel>();
			foreach (GamePack pack in gamePacks.Packs)
			{
				for (int i = 0; i < pack.GetLevelsCount(); i++)
				{
					levels.Add(pack.GetLevelByIndex(i));
				}
			}
			return levels;
		}

		public int GetFullIndex(int packIndex, int levelIndex)
		{
			int fullIndex = levelIndex;
			for (int i = 0; i < packIndex && i < gamePacks.Packs.Count; i++)
			{
				fullIndex += gamePacks.Packs[i].GetLevelsCount();
			}
			return fullIndex;
		}

		/// <summary>
		/// -1 when no level has that scene.
		/// </summary>
		public int GetFullIndexBySceneName(string sceneName)
		{
			return GetFullLevelList().FindIndex(level => level.LevelSceneName == sceneName);
		}

		/// <summary>
		/// -1 for a full index outside the levels.
		/// </summary>
		public int GetPackIndexByFullIndex(int fullIndex)
		{
			if (fullIndex < 0)
			{
				return -1;
			}
			for (int i = 0; i < gamePacks.Packs.Count; i++)
			{
				int count = gamePacks.Packs[i].GetLevelsCount();
				if (fullIndex < count)
				{
					return i;
				}
				fullIndex -= count;
			}
			return -1;
		}

		/// <summary>
		/// The level's index inside its pack; -1 for a full index outside the levels.
		/// </summary>
		public int GetLevelIndexByFullIndex(int fullIndex)
		{
			int packIndex = GetPackIndexByFullIndex(fullIndex);
			return packIndex < 0 ? -1 : fullIndex - GetFullIndex(packIndex, 0);
		}

		public void SetActualPackByFullIndex(int fullIndex)
		{
			ActualPackIndex = GetPackIndexByFullIndex(fullIndex);
		}

		public void SetActualIndexByFull(int fullIndex)
		{
			ActualLevelIndex = GetLevelIndexByFullIndex(fullIndex);
		}

		/// <summary>
		/// Full index of the last completed level, where level selection starts; 0 when none is.
		/// </summary>
		public int GetLastCompletedFullLevelIndex()
		{
			int fullIndex = GetFullLevelList().FindLastIndex(level => level.CurrentLevelState == LevelState.Level_Complete);
			return fullIndex < 0 ? 0 : fullIndex;
		}

		/// <summary>
		/// Full index of the last open level, the one the player has reached; -1 when none is.
		/// </summary>
		public int GetLastOpenedLevelIndex()
		{
			return GetFullLevelList().FindLastIndex(level => level.CurrentLevelState == LevelState.Level_Open);
		}

		/// <summary>
		/// Opens the pack: its locked levels become closed and its first level, if closed, open;
		/// then the packs are saved. Unlocking an open pack changes nothing.
		/// </summary>
		public void UnlockPack(int packIndex)
		{
			GamePack pack = GetPackByIndex(packIndex);
			if (pack == null)
			{
				return;
			}
			pack.IsPackOpen = true;
			for (int i = 0; i < pack.GetLevelsCount(); i++)
			{
				GameLevel level = pack.GetLevelByIndex(i);
				if (level.CurrentLevelState == LevelState.Level_Lock)
				{
					level.CurrentLevelState = LevelState.Level_Close;
				}
				if (i == 0 && level.CurrentLevelState == LevelState.Level_Close)
				{
					level.CurrentLevelState = LevelState.Level_Open;
				}
			}
			SavePacks();
		}

		/// <summary>
		/// Pack1 unlocks pack 1, Pack2 pack 2, AllPacks both; other types unlock nothing.
		/// </summary>
		public void UnlockPack(PurchaseIDType purchaseType)
		{
			if (purchaseType == PurchaseIDType.Pack1 || purchaseType == PurchaseIDType.AllPacks)
			{
				UnlockPack(1);
			}
			if (purchaseType == PurchaseIDType.Pack2 || purchaseType == PurchaseIDType.AllPacks)
			{
				UnlockPack(2);
			}
		}
	}
}
