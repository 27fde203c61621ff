/*
 * Shows a dismissable alert about a sharing result. On start it moves under a camera found with
 * FindObjectOfType, 50 units above its origin at unit scale; SetUIType picks success or failure
 * text and background, and a click destroys it.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class FacebookSharingPrefabController : MonoBehaviour
    {
        public enum FacebookAlertType
        {
            alertSuccess,
            alertFaild
        }
        [SerializeField]
        UILabel label;

        [SerializeField]
        UISprite bgSprite;

        // Use this for initialization
        void Start()
        {
            transform.parent = FindObjectOfType<Camera>().transform;
            transform.localPosition = Vector3.zero + Vector3.up * 50;
            transform.localScale = Vector3.one; 
        }

        public void SetUIType(FacebookAlertType facebookAlertType)
        {
            // Any value other than alertSuccess gets the failure text and error sprite; a missing
            // label or sprite reference is skipped.
            if (facebookAlertType == FacebookAlertType.alertSuccess)
            {
                if (label != null)
                    label.text = Localization.Get("facebook_success_shared");
                if (bgSprite != null)
                    bgSprite.spriteName = "alert_success";
            }
            else
            {
                if (label != null)
                    label.text = Localization.Get("facebook_failed_shared");
                if (bgSprite != null)
                    bgSprite.spriteName = "alert_error";
            }
           
        }

        void OnClick()
        {

            Destroy(gameObject);
        }
    }
}
