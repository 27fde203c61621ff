/*
 * Runs a sideways carousel of walkthrough tiles over the full level list. The visible tiles live
 * in prefabLevelList, and one spare tile, additionalLevelPrefab, is kept for sliding in. Start
 * picks the first visible index from the last completed level, clamped so a full window fits, and
 * fills each tile. MovePrefabsToSide either refills the tiles in place or, with useAnimation,
 * loads the incoming level into the spare, parks it beside the row and starts a timed slide that
 * Update advances each frame. When the slide ends, Update rotates the spare into the row, keeps
 * the tile that left as the new spare, and snaps all positions back to fixed x values.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
	public class WalkthroughsPrefabsController : MonoBehaviour
	{
		[SerializeField]	
		private GameObject[] prefabLevelList;
		
		[SerializeField]	
		private GameObject additionalLevelPrefab;

		[SerializeField]
        private float minXPosition = -250;
        [SerializeField]
        private float maxXPosition = 250;

        [SerializeField]
        private float distanceBetweenPrefabs = 250;
        [SerializeField]
        private float moveTime = 0.5f;

        private float leftTime = 0;

        private float currentStep = 0;

        private bool isMoveLeft;

        private bool isMove = false;

        private bool wasInit=false;

        private int levelsCount = 0;

        /// <summary>
        /// Window size used to clamp startPrefabsIndex to at most the level count minus this value.
        /// </summary>
        private int activePrefabsCount = 3;

        private int startPrefabsIndex;

        [SerializeField]
        private bool useAnimation;

		public int StartPrefabIndex
		{
			get
			{
				return startPrefabsIndex;
			}
		}

        public void Start()
        {
            if (wasInit)
            {
                return;
            }
            startPrefabsIndex = MonoSingleton<PackConfigManager>.Instance.GetLastCompletedFullLevelIndex();
            // Example: with 10 levels and last completed index 8, nextLevels is 10 - 1 - 8 = 1,
            // which is below 3, so the start moves back to 7 and the tiles show levels 7, 8 and 9.
            int nextLevels=MonoSingleton<PackConfigManager>.Instance.GetFullLevelList().Count-1-startPrefabsIndex;
            if(nextLevels<activePrefabsCount)
            {
                startPrefabsIndex = MonoSingleton<PackConfigManager>.Instance.GetFullLevelList().Count - activePrefabsCount;
            }
            // Tile i shows level start + i; the clamp above keeps this in range when the list
            // holds activePrefabsCount tiles.
            for (int i = 0; i < prefabLevelList.Length; i++)
            {
                LoadLevelInformation(prefabLevelList[i], startPrefabsIndex + i);
            }
            wasInit = true;
        }

        /// <summary>
        /// bMoveToLeft true slides the row left to reveal the next level, and false slides it right
        /// to reveal the previous one; calls made during an active slide are ignored.
        /// </summary>
        public void MovePrefabsToSide(int nextLevelIndex, bool bMoveToLeft)
        {
           if(isMove)
           {
               return;
           }
           if (bMoveToLeft)
           {
               // Already at the last full window, so there is no next level to bring in.
               if (startPrefabsIndex >= MonoSingleton<PackConfigManager>.Instance.GetFullLevelList().Count - activePrefabsCount)
               {
                   return;
               }
               if(!useAnimation)
               {
                   for (int i = 0; i < prefabLevelList.Length; i++)
                   {
                       LoadLevelInformation(prefabLevelList[i], nextLevelIndex + i);
                   }
                   startPrefabsIndex = nextLevelIndex;
                   return;
               }
               // The incoming level becomes the new last tile, nextLevelIndex + 2 for a three-tile
               // row, and it starts one spacing past the current rightmost tile.
               LoadLevelInformation(additionalLevelPrefab, nextLevelIndex + 2);
               startPrefabsIndex = nextLevelIndex;
               additionalLevelPrefab.transform.localPosition = prefabLevelList[prefabLevelList.Length - 1].transform.localPosition + Vector3.right * distanceBetweenPrefabs;
           }

           if (!bMoveToLeft)
           {
               // At the first level there is nothing earlier to reveal.
               if (startPrefabsIndex == 0)
               {
                   return;
               }
               if(!useAnimation)
               {
                   for (int i = 0; i < prefabLevelList.Length; i++)
                   {
                       LoadLevelInformation(prefabLevelList[i], nextLevelIndex+i);
                   }
                   startPrefabsIndex = nextLevelIndex;
                   return;
               }

               // For a right slide, the incoming level becomes the new first tile and starts one
               // spacing left of the current first tile.
               LoadLevelInformation(additionalLevelPrefab, nextLevelIndex);
               startPrefabsIndex = nextLevelIndex;
               additionalLevelPrefab.transform.localPosition = prefabLevelList[0].transform.localPosition + Vector3.left * distanceBetweenPrefabs;
           }
           // startPrefabsIndex already holds the target, so callers see the new index before the
           // animation finishes.
           leftTime = moveTime;
           isMoveLeft = bMoveToLeft;
	       isMove=true;
        }

        private void LoadLevelInformation(GameObject levelUIObject, int levelIndex)
        {
            levelUIObject.GetComponent<WalkthroughsUIClickController>().CurrentLevelIndex = levelIndex;
            WalkthroughsUIController levelController = levelUIObject.GetComponent<WalkthroughsUIController>();
            GameLevel level = MonoSingleton<PackConfigManager>.Instance.GetFullLevelList()[levelIndex];
            switch (level.CurrentLevelState)
            {
                case LevelState.Level_Lock:
                    levelController.SetWalkthroughsState(UIWalkthroughsState.walkthroughs_Lock);
                    break;
                case LevelState.Level_Close:
                    levelController.SetWalkthroughsState(UIWalkthroughsState.walkthroughs_Close);
                    break;
                case LevelState.Level_Open:
                    levelController.SetWalkthroughsState(UIWalkthroughsState.walkthroughs_Open);
                    break;
                case LevelState.Level_Complete:
                    levelController.SetWalkthroughsState(UIWalkthroughsState.walkthroughs_Complete);
                    break;
            }
            string sceneName = level.LevelSceneName;
            levelController.SetBackgroundImage(sceneName, true);
            levelController.SetCaption(Localization.Get(level.LevelName));
        }
        void Update()
        {
            if(!isMove)
            {
                return;
            }
            // Each frame moves the row by the spacing times that frame's share of moveTime; for
            // example, 250 units over 0.5 s at 0.02 s per frame is 10 units, about 250 in total.
            currentStep = Time.deltaTime / moveTime * distanceBetweenPrefabs;
            leftTime = leftTime - Time.deltaTime;
            for (int i = 0; i < prefabLevelList.Length; i++)
            {
                if (isMoveLeft)
                {
                    prefabLevelList[i].transform.localPosition = prefabLevelList[i].transform.localPosition + Vector3.left * currentStep;
                }
                else
                {
                    prefabLevelList[i].transform.localPosition = prefabLevelList[i].transform.localPosition + Vector3.right * currentStep;
                }
            }
        	if(isMoveLeft)
            {
                additionalLevelPrefab.transform.localPosition = additionalLevelPrefab.transform.localPosition + Vector3.left * currentStep;
            }
            else
            {
                additionalLevelPrefab.transform.localPosition = additionalLevelPrefab.transform.localPosition + Vector3.right * currentStep;
            }

            // The final frame can overshoot slightly; the snapping below removes that drift.
            if (leftTime <= 0)
            {
                isMove = false;
                GameObject temp;
                Vector3 pos;
                if (isMoveLeft)
                {
                    // Left slide: the first tile has left the view, so the list shifts down by
                    // one, the spare becomes the last tile, and the old first tile becomes the new
                    // spare.
                    temp = prefabLevelList[0];
                    for (int i = 0; i < prefabLevelList.Length - 1; i++)
                    {
                        prefabLevelList[i] = prefabLevelList[i + 1];
                    }
                    prefabLevelList[prefabLevelList.Length - 1] = additionalLevelPrefab;
                    additionalLevelPrefab = temp;
                }
                else
                {
                    // Right slide mirrors this: the last tile leaves, the list shifts up, and the
                    // spare becomes the first tile.
                    temp = prefabLevelList[prefabLevelList.Length - 1];
                    for (int i = prefabLevelList.Length - 1; i > 0; i--)
                    {
                        prefabLevelList[i] = prefabLevelList[i - 1];
                    }
                    prefabLevelList[0] = additionalLevelPrefab;
                    additionalLevelPrefab = temp;
                }
                // Positions are rebuilt from minXPosition, keeping the new first tile's y and z;
                // each tile but the last steps by distanceBetweenPrefabs, and the last is set to
                // maxXPosition, giving -250, 0, 250 with the defaults.
                pos = prefabLevelList[0].transform.localPosition;
                pos.x = minXPosition;
                for (int i = 0; i < prefabLevelList.Length - 1; i++)
                {
                    prefabLevelList[i].transform.localPosition = pos;
                    pos.x = pos.x + distanceBetweenPrefabs;
                }
                pos.x = maxXPosition;
                prefabLevelList[prefabLevelList.Length-1].transform.localPosition = pos;
            }
        }
	}
}
