/*
 * Sizes a button once at startup from the active language's font config. The button type picks one
 * of four per-type sections, whose font size, background size and shift distance go to the child
 * label, the child sprite, the box collider and the local position. Because this happens only in
 * Start, a later language change does not resize a button that has already started.
 */
using UnityEngine;
namespace EscapeEngine.UILogic
{
    public class ButtonUIController : MonoBehaviour
    {
        public enum ButtonType
        {
            BaseButton,
            SpecialButton1,
            SpecialButton2,
            BigButton
        }

        public enum ShiftPositionVector
        {
            Center,
            Left,
            Right
        }

        /// <summary>
        /// Chooses which per-type section of the language config supplies the sizes read in Start.
        /// </summary>
        public ButtonType buttonType;

        /// <summary>
        /// Center leaves the position untouched; Left and Right move the button by the config's
        /// shift distance along local x.
        /// </summary>
        public ShiftPositionVector shiftPositionVector;

        private int fontSize;
        private int buttonWidth;
        private int buttonHeight;
        private int shiftDistance;

        private float fontPercentSize;
        private float bgPercentSize;

        // Use this for initialization
        void Start()
        {
            // GetComponentInChildren also searches this object and returns the first match, so the
            // button's own label and background must be the first of each in its hierarchy.
            UILabel labelUiLabel = GetComponentInChildren<UILabel>();
            UISprite bgSprite = GetComponentInChildren<UISprite>();

            // The config is read for the current language, so the same button can get different
            // sizes in different languages.
            Language curLaguageConfig = SettingsSystem.ApplicationSettings.Get<FontConfig>().GetLanguageConfig();

            if (buttonType == ButtonType.BaseButton)
            {
                fontSize = curLaguageConfig.UIBaseButtonConfig.GetFontSize();
                buttonWidth = curLaguageConfig.UIBaseButtonConfig.GetBackgroundWidth();
                buttonHeight = curLaguageConfig.UIBaseButtonConfig.GetBackgroundHeight();
                shiftDistance = curLaguageConfig.UIBaseButtonConfig.GetShiftDistance();
            }
            else if (buttonType == ButtonType.SpecialButton1)
            {
                fontSize = curLaguageConfig.UISpecialButton1Config.GetFontSize();
                buttonWidth = curLaguageConfig.UISpecialButton1Config.GetBackgroundWidth();
                buttonHeight = curLaguageConfig.UISpecialButton1Config.GetBackgroundHeight();
                shiftDistance = curLaguageConfig.UISpecialButton1Config.GetShiftDistance();
            }
            else if (buttonType == ButtonType.SpecialButton2)
            {
                fontSize = curLaguageConfig.UISpecialButton2Config.GetFontSize();
                buttonWidth = curLaguageConfig.UISpecialButton2Config.GetBackgroundWidth();
                buttonHeight = curLaguageConfig.UISpecialButton2Config.GetBackgroundHeight();
                shiftDistance = curLaguageConfig.UISpecialButton2Config.GetShiftDistance();
            }
            else if (buttonType == ButtonType.BigButton)
            {
                fontSize = curLaguageConfig.UIBigButtonConfig.GetFontSize();
                buttonWidth = curLaguageConfig.UIBigButtonConfig.GetBackgroundWidth();
                buttonHeight = curLaguageConfig.UIBigButtonConfig.GetBackgroundHeight();
                shiftDistance = curLaguageConfig.UIBigButtonConfig.GetShiftDistance();
            }
            else
            {
                Debug.Log("Incorrect state");
                fontSize = curLaguageConfig.UIBaseButtonConfig.GetFontSize();
                buttonWidth = curLaguageConfig.UIBaseButtonConfig.GetBackgroundWidth();
                buttonHeight = curLaguageConfig.UIBaseButtonConfig.GetBackgroundHeight();
                shiftDistance = curLaguageConfig.UIBaseButtonConfig.GetShiftDistance();
            }

            labelUiLabel.fontSize = fontSize;

            bgSprite.width = buttonWidth;
            bgSprite.height = buttonHeight;

            // The box collider takes the background's width and height, keeping its z depth, so
            // the touch area matches the drawn button; the object must carry a BoxCollider.
            Vector3 colliderSize = gameObject.GetComponent<BoxCollider>().size;
            colliderSize.x = buttonWidth;
            colliderSize.y = buttonHeight;
            gameObject.GetComponent<BoxCollider>().size = colliderSize;
            // Example: a shift distance of 20 with Left adds (-20, 0, 0) to wherever the button
            // was placed in its parent.
            if (shiftPositionVector == ShiftPositionVector.Left)
            {
                gameObject.transform.localPosition += Vector3.left * shiftDistance;
            }
            else if (shiftPositionVector == ShiftPositionVector.Right)
            {
                gameObject.transform.localPosition += Vector3.right * shiftDistance;
            }
        }
    }
}
