/*
 * Shows one level's state on its menu tile. Each state picks one sprite name and applies it to
 * both the optional frame sprite and the button's normal sprite, so the frame and the button's
 * idle look match. The tile also sets the level caption and swaps the background sprite,
 * optionally keeping the size it had before the swap.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
    /// <summary>
    /// Used to control Level state: Current state code sets etc
    /// </summary>
    public class LevelUIController : MonoBehaviour
    {
        /// <summary>
        /// Starts as closed until SetLevelState is called; GetLevelState returns this stored value,
        /// not anything read back from the sprites.
        /// </summary>
        private UILevelState levelState = UILevelState.level_Close;

        [SerializeField]
        private UISprite frame;

        [SerializeField]
        private UISprite levelImage;

        [SerializeField]
        private UILabel caption;

        public LevelUIController()
        {
        }

        // Sets level state and shows level current state code sets etc.
        public void SetLevelState(UILevelState currentLevelState)
        {
            levelState = currentLevelState;
            // Only frame is null-checked, so the GameObject must carry a UIButton component for
            // any state change to work.
            UIButton button = GetComponent<UIButton>();
            switch (currentLevelState)
            {
                case UILevelState.level_Complete:
                    if (frame != null)
                    {
                        frame.spriteName = "frame_complete";
                    }
                    button.normalSprite = "frame_complete";
                    break;
                case UILevelState.level_Open:
                    if (frame != null)
                    {
                        frame.spriteName = "frame";
                    }
                    button.normalSprite = "frame";
                    break;
                case UILevelState.level_Close:
                    if (frame != null)
                    {
                        frame.spriteName = "frame_close";
                    }
                    button.normalSprite = "frame_close";
                    break;
                case UILevelState.level_Lock:
                    if (frame != null)
                    {
                        frame.spriteName = "frame_lock";
                    }
                    button.normalSprite = "frame_lock";
                    break;
            }
        }

        // Returns Level UI state
        public UILevelState GetLevelState()
        {
            return levelState;
        }

        public void SetLevelCaption(string strCaption)
        {
            caption.text = strCaption;
        }

        // Changes level background image to another image
        public void SetBackgroundImage(string imgAtlasName, bool bSizeAsInPrefab)
        {
            // Size is captured before the sprite name changes so that, with bSizeAsInPrefab true,
            // it can be written back afterward; a 200x150 tile stays 200x150 whatever the new
            // sprite's size.
            int width = levelImage.width;
            int height = levelImage.height;
            levelImage.spriteName = imgAtlasName;
            if (bSizeAsInPrefab)
            {
                levelImage.width = width;
                levelImage.height = height;
            }
        }
    }
}
