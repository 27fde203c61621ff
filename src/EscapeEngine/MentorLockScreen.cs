/*
 * Full-screen click barrier that is shown and hidden by toggling its own GameObject and reports
 * clicks to listeners through OnMentorLockScreenClickEvent.
 */
using UnityEngine;

namespace EscapeEngine
{
    public class MentorLockScreen : MonoBehaviour 
    {
        public delegate void OnMentorLockScreenClick(MentorLockScreen sender);

        public bool IsActive
        {
            get { return this.gameObject.activeSelf; }
        }

        // Событие клика по барьеру
        public event OnMentorLockScreenClick OnMentorLockScreenClickEvent;

        public void Activate()
        {
            this.gameObject.SetActive(true);
        }

        public void Deactivate()
        {
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Nothing here calls OnClick; it is reached by name as a message method, so renaming it
        /// stops the click event.
        /// </summary>
        void OnClick()
        {
            // Вызывает событие если нажали по барьеру
            if (OnMentorLockScreenClickEvent != null)
            {
                OnMentorLockScreenClickEvent(this);
            }
        }
    }
}
