/*
 * Base for win conditions. Subclasses subscribe in StartCheck, unsubscribe in EndCheck and report
 * each result through OnCheckWinCompleted, which raises CheckWinCompleted with a CheckWinArgs.
 */
using System;

using UnityEngine;

namespace EscapeEngine.Minigame
{
    [Serializable]
    public class WinRule : ScriptableObject
    {
        public event Action<WinRule, CheckWinArgs> CheckWinCompleted;

        public virtual void StartCheck()
        {
            
        }

        public virtual void EndCheck()
        {

        }

        public virtual GameplayObject[] GetGameplayObjects()
        {
            return null;
        }

        /// <summary>
        /// A field-like event can only be invoked inside its declaring class, so subclasses raise
        /// it through this method; with no listeners nothing happens.
        /// </summary>
        protected void OnCheckWinCompleted(bool isWin)
        {
            if (CheckWinCompleted != null)
            {
                CheckWinCompleted(this, new CheckWinArgs(isWin));
            }
        }
    }

    public class CheckWinArgs : System.EventArgs
    {
        public CheckWinArgs(bool isWin)
        {
            this.IsWin = isWin;
        }

        public bool IsWin { get; private set; }  
    }
}
