/*
 * Stores a package's lock or purchase state so other code can read it back, and writes text to a
 * caption label when one is assigned.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class AllInPackageUIController : MonoBehaviour
    {
        private UIPackageInState packageInState;

        [SerializeField]
        public UILabel caption;

        void Start()
        {
        }

        public void SetAllInPackageState(UIPackageInState newState)
        {
            packageInState = newState;
            switch (newState) 
            {
                case UIPackageInState.packageIn_Lock:
                    break;
                case UIPackageInState.packageIn_Purchased:
                    break;
            }
        }

        public UIPackageInState GetPackageInState()
        {
            return packageInState;
        }

        public void SetCaption(string strCaption)
        {
            // A caption left unassigned in the Inspector makes this call do nothing instead of
            // throwing a null reference error.
            if (caption != null)
            {
                caption.text = strCaption;
            }
        }
    }
}
