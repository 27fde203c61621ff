/*
 * Shows a sliding window of level cards over the pack's full level list. Start picks the first
 * visible level from the last completed one, or from a one-shot forced index, clamps it so the
 * window fits, and fills each card. MovePrefabsToSide either refills the cards in place or, with
 * animation on, fills a spare card, parks it just past one edge and starts a timed slide. Update
 * runs that slide. When it ends, Update rotates the card array so the spare becomes visible and
 * the card that slid out becomes the new spare, then snaps the cards into place.
 */
using EscapeEngine.UILogic;
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class SelectLevelPrefabsController : MonoBehaviour
    {
        /// <summary>
        /// The min and max are used only when snapping after a slide. With three cards and the
        /// defaults, the snap puts them at -250, 0 and 250.
        /// </summary>
        [SerializeField]
        private float minXPosition = -250f;

        [SerializeField]
        private float maxXPosition = 250f;

        /// <summary>
        /// Serves both as the spacing between cards and as the total distance of one slide.
        /// </summary>
        [SerializeField]
        private float distanceBetweenPrefabs = 250f;

        [SerializeField]
        private float moveTime = 0.5f;

        [SerializeField]
        private GameObject[] prefabLevelList;

        /// <summary>
        /// The spare card. It is swapped with whichever card leaves the window at the end of each
        /// animated slide.
        /// </summary>
        [SerializeField]
        private GameObject additionalLevelPrefab;
        [SerializeField]
        private bool useAnimation = false;

        /// <summary>
        /// Counts down from moveTime during a slide. Update ends the slide once this reaches zero.
        /// </summary>
        private float leftTime = 0f;
        private float currentStep = 0f;
        private bool isMoveLeft = false;
        private bool isMove = false;
        private bool wasInit = false;
        /// <summary>
        /// The clamps use this value rather than prefabLevelList.Length, and the left move loads
        /// the spare at nextLevelIndex + 2, which matches three cards.
        /// </summary>
        private int activePrefabsCount = 3;
        private int levelsCount = 0;
        private int startPrefabsIndex = 0;

        public int StartPrefabIndex
        {
            get
            {
                return this.startPrefabsIndex;
            }
        }

        public void Start()
        {
            // Start is public, so this guard keeps a second call from resetting the window.
            if (wasInit)
            {
                return;
            }
            
            startPrefabsIndex = MonoSingleton<PackConfigManager>.Instance.GetLastCompletedFullLevelIndex();
            if (MonoSingleton<GameManager>.Instance.forcedUIStartLevelIndex != -1)
            {
                startPrefabsIndex = MonoSingleton<GameManager>.Instance.forcedUIStartLevelIndex;
            }
            // Example: with 10 levels and a start of 8, remaining is 10 - 1 - 8 = 1, which is
            // below 3. The start becomes 10 - 3 = 7, and the window shows levels 7, 8 and 9.
            int remainingLevels = MonoSingleton<PackConfigManager>.Instance.GetFullLevelList().Count - 1 - startPrefabsIndex;
            if (remainingLevels < activePrefabsCount)
            {
                startPrefabsIndex = MonoSingleton<PackConfigManager>.Instance.GetFullLevelList().Count - activePrefabsCount;
            }
            for (int i = 0; i < prefabLevelList.Length; ++i)
            {
                this.LoadLevelInformation(prefabLevelList[i], (startPrefabsIndex + i));
            }
            // The forced index is cleared so it affects only this one initialisation.
            MonoSingleton<GameManager>.Instance.forcedUIStartLevelIndex = -1;
            wasInit = true;
        }

        public void MovePrefabsToSide(int nextLevelIndex, bool bMoveToLeft)
        {
            // Requests are dropped while a slide is running.
            if (isMove)
            {
                return;
            }
            
            if (bMoveToLeft)
            {
                // A left move stops once the window already ends at the last level.
                if (startPrefabsIndex >= MonoSingleton<PackConfigManager>.Instance.GetFullLevelList().Count - activePrefabsCount)
                {
                    return;
                }
                if (!useAnimation)
                {
                    for (int i = 0; i < prefabLevelList.Length; ++i)
                    {
                        this.LoadLevelInformation(prefabLevelList[i], (nextLevelIndex + i));
                    }
                    startPrefabsIndex = nextLevelIndex;
                    return;
                }
                // The level that enters on the right is the third one of the new window. The spare
                // is placed one spacing to the right of the current last card.
                this.LoadLevelInformation(additionalLevelPrefab, nextLevelIndex + 2);
                startPrefabsIndex = nextLevelIndex;
                additionalLevelPrefab.transform.localPosition = prefabLevelList[prefabLevelList.Length - 1].transform.localPosition + Vector3.right * distanceBetweenPrefabs;
            }

            if (!bMoveToLeft)
            {
                // A right move stops at the first level.
                if (startPrefabsIndex == 0)
                {
                    return;
                }
                if (!useAnimation)
                {
                    for (int i = 0; i < prefabLevelList.Length; ++i)
                    {
                        this.LoadLevelInformation(prefabLevelList[i], (nextLevelIndex + i));
                    }
                    startPrefabsIndex = nextLevelIndex;
                    return;
                }
                this.LoadLevelInformation(additionalLevelPrefab, nextLevelIndex);
                startPrefabsIndex = nextLevelIndex;
                // The entering level is the new first one, so the spare is placed one spacing to
                // the left of the first card.
                additionalLevelPrefab.transform.localPosition = prefabLevelList[0].transform.localPosition + Vector3.left * distanceBetweenPrefabs;
            }
            // startPrefabsIndex is already updated at this point, before the slide finishes.
            leftTime = moveTime;
            isMoveLeft = bMoveToLeft;
            isMove = true;
        }

        /// <summary>
        /// Points the card's click handler at levelIndex and maps the level's state to the matching
        /// UI state. It also uses the level scene name as the background image and sets the
        /// localized level name as the caption.
        /// </summary>
        private void LoadLevelInformation(GameObject levelUIObject, int levelIndex)
        {
            levelUIObject.GetComponent<LevelUIClickController>().CurrentLevelIndex = levelIndex;
            LevelUIController levelUIController = levelUIObject.GetComponent<LevelUIController>();
            GameLevel currFullLevel = MonoSingleton<PackConfigManager>.Instance.GetFullLevelList()[levelIndex];
            switch (currFullLevel.CurrentLevelState)
            {
                case LevelState.Level_Lock:
                    levelUIController.SetLevelState(UILevelState.level_Lock);
                    break;
                case LevelState.Level_Close:
                    levelUIController.SetLevelState(UILevelState.level_Close);
                    break;
                case LevelState.Level_Open:
                    levelUIController.SetLevelState(UILevelState.level_Open);
                    break;
                case LevelState.Level_Complete:
                    levelUIController.SetLevelState(UILevelState.level_Complete);
                    break;
            }
            
            string currImageName = currFullLevel.LevelSceneName;
            
            levelUIController.SetBackgroundImage(currImageName, true);
            levelUIController.SetLevelCaption(Localization.Get(currFullLevel.LevelName));
        }

        private void Update()
        {
            if (isMove)
            {
                // Each frame moves the cards by distance × deltaTime / moveTime, so the total over
                // moveTime is about one spacing. For example, 250 × (1/60) / 0.5 ≈ 8.33 units per
                // frame at 60 fps. Any overshoot on the last frame is corrected by the snap below.
                currentStep = Time.deltaTime / moveTime * distanceBetweenPrefabs;

                leftTime -= Time.deltaTime;
                for (int i = 0; i < prefabLevelList.Length; ++i)
                {
                    if (isMoveLeft)
                    {
                        prefabLevelList[i].transform.localPosition += Vector3.left * currentStep;
                    }
                    else
                    {
                        prefabLevelList[i].transform.localPosition += Vector3.right * currentStep;
                    }
                }
                if (isMoveLeft)
                {
                    additionalLevelPrefab.transform.localPosition += Vector3.left * currentStep;
                }
                else
                {
                    additionalLevelPrefab.transform.localPosition += Vector3.right * currentStep;
                }
                if (leftTime <= 0f)
                {
                    isMove = false;

                    GameObject temporaryObject;
                    Vector3 temporaryPosition;

                    if (isMoveLeft)
                    {
                        temporaryObject = prefabLevelList[0];
                        
                        // On a left slide, each card shifts down one slot, the spare becomes the
                        // last card, and the old first card becomes the spare.
                        for (int i = 0; i < prefabLevelList.Length - 1; ++i)
                        {
                            prefabLevelList[i] = prefabLevelList[i + 1];
                        }
                        prefabLevelList[prefabLevelList.Length - 1] = additionalLevelPrefab;
                        
                        additionalLevelPrefab = temporaryObject;
                    }
                    else
                    {
                        // On a right slide, each card shifts up one slot, the spare becomes the
                        // first card, and the old last card becomes the spare.
                        temporaryObject = prefabLevelList[prefabLevelList.Length - 1];
                        
                        for (int i = prefabLevelList.Length - 1; i > 0; --i)
                        {
                            prefabLevelList[i] = prefabLevelList[i - 1];
                        }
                        prefabLevelList[0] = additionalLevelPrefab;
                        
                        additionalLevelPrefab = temporaryObject;
                    }

                    // Snaps the first cards to minXPosition plus k spacings and the last card to
                    // maxXPosition. The y and z come from the first card. The spare is left where
                    // it is until the next move places it.
                    temporaryPosition = prefabLevelList[0].transform.localPosition;
                    temporaryPosition.x = minXPosition;
                    for (int i = 0; i < prefabLevelList.Length - 1; ++i)
                    {
                        prefabLevelList[i].transform.localPosition = temporaryPosition;

                        temporaryPosition.x += distanceBetweenPrefabs;
                    }
                    temporaryPosition.x = maxXPosition;
                    prefabLevelList[prefabLevelList.Length - 1].transform.localPosition = temporaryPosition;
                }
            }
        }
    }
}
