/*
 * Responds to a tap on a level tile. A locked level sends the player to the bonus menu and records
 * the level selection menu as the way back. A level that is neither locked nor closed becomes the
 * current pack and level by its full index, and its scene is loaded behind a loading prefab.
 * Closed levels only play the tap sound.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
	public class LevelUIClickController : MonoBehaviour
	{
		private int index=-1;
		
		public int CurrentLevelIndex
		{
			get
			{
				return index;
			}
			set
			{
				index = value;
			}
		}

		void OnClick()
		{
			
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			
			if(base.gameObject.GetComponent<LevelUIController>().GetLevelState() == UILevelState.level_Lock)
			{
				MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "SelectLevelMenu";
				Application.LoadLevel("BonusMenu");
				return;
			}
			else if(base.gameObject.GetComponent<LevelUIController>().GetLevelState() != UILevelState.level_Close)
			{
				MonoSingleton<PackConfigManager>.Instance.SetActualPackByFullIndex(index);
				MonoSingleton<PackConfigManager>.Instance.SetActualIndexByFull(index);
				
				GameObject loadingGO = Instantiate(Resources.Load(GameConstants.LoadingPrefabName, typeof(GameObject))) as GameObject;
				Application.LoadLevel(MonoSingleton<PackConfigManager>.Instance.GetActualLevel().LevelSceneName);
			}
		}
	}
}
