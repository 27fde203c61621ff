/*
 * Switches between named in-game menu panels, keeping one current panel shown over a shared
 * background panel. Awake fills the name table and registers with GameManager, and OnDestroy
 * unregisters. Transitions hide the current panel before showing the new one, and CloseMenu hides
 * both and resets to the gameplay options menu. The rate prompt is a separate panel outside the
 * table that runs a stored callback when closed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace EscapeEngine.UILogic
{
    public class InGameMenuController : MonoBehaviour
    {

        [SerializeField]
        private UIPanel backgroundPanel;
        [SerializeField]
        private UIPanel helpMenuPanel;
        [SerializeField]
        private UIPanel gameplayOptionsMenu;
        [SerializeField]
        private UIPanel bonusMenu;
        [SerializeField]
        private UIPanel howToPlayMenu;
        [SerializeField]
        private UIPanel walkthroughsMenu;
        [SerializeField]
        private UIPanel moreGamesMenu;
        [SerializeField]
        private UIPanel rateMenu;
        [SerializeField]
        private UIPanel blackRateMenu;
        [SerializeField]
        private UIPanel watchMenu;
        [SerializeField]
        private UIPanel lockNextLevelMenu;
        [SerializeField]
        private UIPanel winGameMenu;

        /// <summary>
        /// Keys are the names passed to MakeTransition and OpenMenu; an unknown name throws
        /// KeyNotFoundException. The background and rate prompt panels are not in this table.
        /// </summary>
        private Dictionary<String, UIPanel> menuDic;

        private String currentMenu;

        private System.Action callbackAction;

        private GameManager _gameManager;

        void Awake()
        {
            menuDic = new Dictionary<string, UIPanel>();
            menuDic.Add("HelpMenu", helpMenuPanel);
            menuDic.Add("GameplayOptionsMenu", gameplayOptionsMenu);
            menuDic.Add("BonusMenu", bonusMenu);
            menuDic.Add("HowToPlayMenu", howToPlayMenu);
            menuDic.Add("WalkthroughsMenu", walkthroughsMenu);
            menuDic.Add("MoreGamesMenu", moreGamesMenu);
            menuDic.Add("RateMenu", rateMenu);
            menuDic.Add("WatchVideoMenu", watchMenu);
            menuDic.Add("LockNextLevelMenu", lockNextLevelMenu);
            menuDic.Add("WinGameMenu", winGameMenu);

            // Starting at the options menu makes the first transition hide that panel, so it is
            // the one treated as visible before any menu is opened.
            currentMenu = "GameplayOptionsMenu";
            _gameManager = GameManager.Instance;
            _gameManager.GameMenuController = this;
        }

        void OnDestroy()
        {
            // Equals(null) catches a GameManager Unity has already destroyed while the reference
            // remains, as can happen during scene teardown.
            if (_gameManager != null && !_gameManager.Equals(null))
            {
                _gameManager.GameMenuController = null;
            }
            menuDic.Clear();
        }

        public void MakeTransition(String newPanelMenu)
        {
            // Hiding comes before showing, so opening the name that is already current still
            // leaves it shown.
            NGUITools.SetActive(menuDic[currentMenu].gameObject, false);
            NGUITools.SetActive(menuDic[newPanelMenu].gameObject, true);
            if (!backgroundPanel.gameObject.activeSelf)
            {
                NGUITools.SetActive(backgroundPanel.gameObject, true);
            }
            currentMenu = newPanelMenu;
        }

        public void OpenMenu(String startPanelMenu)
        {
            NGUITools.SetActive(backgroundPanel.gameObject, true);
            MakeTransition(startPanelMenu);
        }

        /// <summary>
        /// The background is set after MakeTransition, which turns it on if it is inactive, so
        /// passing false keeps it hidden.
        /// </summary>
        public void OpenMenu(String startPanelMenu, bool showStandardBackground)
        {
            MakeTransition(startPanelMenu);
            NGUITools.SetActive(backgroundPanel.gameObject, showStandardBackground);
        }

        public void CloseMenu()
        {
            NGUITools.SetActive(menuDic[currentMenu].gameObject, false);
            NGUITools.SetActive(backgroundPanel.gameObject, false);
            // After this reset the next transition hides the options panel rather than the one
            // just closed, which is already hidden.
            currentMenu = "GameplayOptionsMenu";
        }

        public void OpenRateMeWindow(System.Action rateMeCallbackAction)
        {
            NGUITools.SetActive(blackRateMenu.gameObject, true);
            // The callback is kept after it runs, so a second close without a new open invokes it
            // again.
            callbackAction = rateMeCallbackAction;
        }

        public void CloseRateMeMenu()
        {
            NGUITools.SetActive(blackRateMenu.gameObject, false);
            if (callbackAction != null)
            {
                callbackAction.Invoke();
            }
        }
    }
}
