/*
 * Loads the MoreGamesMenu scene from the exit button or Android's back key, which Unity reports as
 * KeyCode.Escape.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class WinGameMenuController : MonoBehaviour
    {
        private void Update()
        {
            if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) {
                OnExitButtonClick();
            }
        }

        public void OnExitButtonClick(){
            Application.LoadLevel("MoreGamesMenu");
        }
    }
}
