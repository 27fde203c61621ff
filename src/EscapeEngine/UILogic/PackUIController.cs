/*
 * Shows one purchasable pack tile in either a locked or a purchased look. Start asks the pack
 * manager whether the pack is open, treating Pack1 as pack index 1 and any other purchase type as
 * pack index 2, and passes the result to SetPackState. SetPackState rewrites the caption, the
 * frame sprite and size, the caption height and the button sprites, so the tile and its button
 * match. The pack artwork is shown only while the tile is locked.
 */
using Boomlagoon.JSON;
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class PackUIController : MonoBehaviour
    {
        [SerializeField]
        public UISprite frame;

        [SerializeField]
        public UISprite packImage;

        [SerializeField]
        public UILabel caption;
        
        public PurchaseIDType purchaseType;
        
        private UIPackState packState;

        private void Start()
        {
            if (purchaseType == PurchaseIDType.Pack1) {
                if (MonoSingleton<PackConfigManager>.Instance.GetPackByIndex(1).IsPackOpen) {
                    SetPackState(UIPackState.pack_Purchased);
                }
                else {
                    SetPackState(UIPackState.pack_Lock);
                }
            }
            else {
                if (MonoSingleton<PackConfigManager>.Instance.GetPackByIndex(2).IsPackOpen) {
                    SetPackState(UIPackState.pack_Purchased);
                }
                else {
                    SetPackState(UIPackState.pack_Lock);
                }
            }
        }

        public void SetPackState(UIPackState newState)
        {
            packState = newState;

            // All four button sprite names are set to the frame sprite below, so every button
            // state shows the same frame.
            UIButton button = gameObject.GetComponent<UIButton>();

            // Vector3 is a struct, so this is a copy; only y is changed, and the whole vector is
            // written back inside each case.
            Vector3 captionPosition = caption.transform.localPosition;

            // Any other state value only updates packState and leaves the visuals as they were.
            switch (packState) {
                case UIPackState.pack_Lock:
                    caption.text = (purchaseType == PurchaseIDType.Pack1) ? Localization.Get("bonus_pack_1") : Localization.Get("bonus_pack_2");
                    frame.spriteName = "frame_more_game";
                    frame.width = 226;
                    frame.height = 254;
                    captionPosition.y = -80;
                    caption.transform.localPosition = captionPosition;
                    button.normalSprite = "frame_more_game";
                    button.hoverSprite = "frame_more_game";
                    button.pressedSprite = "frame_more_game";
                    button.disabledSprite = "frame_more_game";
                    packImage.enabled = true;
                    break;
                case UIPackState.pack_Purchased:
                    caption.text = Localization.Get("purchased");
                    frame.spriteName = "frame_purchased";
                    frame.width = 224;
                    frame.height = 222;
                    captionPosition.y = -60;
                    caption.transform.localPosition = captionPosition;
                    button.normalSprite = "frame_purchased";
                    button.hoverSprite = "frame_purchased";
                    button.pressedSprite = "frame_purchased";
                    button.disabledSprite = "frame_purchased";
                    packImage.enabled = false;
                    break;
            }
        }

        public UIPackState GetPackState()
        {
            return packState;
        }

        public void SetCaption(string strCaption)
        {
            caption.text = strCaption;
        }

        /// <summary>
        /// Width and height are saved before the sprite change; when bSizeAsInPrefab is true they
        /// are written back so the image keeps its prefab size.
        /// </summary>
        private void SetBackgroundImage(string imgAtlasName, bool bSizeAsInPrefab)
        {
            int width = packImage.width;
            int height = packImage.height;

            packImage.spriteName = imgAtlasName;

            if (bSizeAsInPrefab)
            {
                packImage.width = width;
                packImage.height = height;
            }
        }        
    }
}
