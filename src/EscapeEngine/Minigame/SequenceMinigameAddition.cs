/*
 * Restarts a minigame's win check after every failed result and resets the IResettable components
 * on the minigame's gameplay objects, so a wrong attempt puts the puzzle back at its start instead
 * of leaving it failed.
 */
using System.Collections.Generic;
using System.Linq;

using EscapeEngine.Math;

using UnityEngine;

namespace EscapeEngine.Minigame
{
    public class SequenceMinigameAddition : MonoBehaviour
    {
        private WinRule _winRule;
        private IResettable[] _iResettableObjects;

        void Awake()
        {
            var minigame = GetComponent<Minigame>();
            _winRule = minigame.WinRule;
            var gameplayObjects = minigame.GetGameplayObjects();
            List<IResettable> elements = new List<IResettable>();
            foreach (var gameplayObject in gameplayObjects)
            {
                elements.AddRange(gameplayObject.GetInterfaceComponents<IResettable>());
            }
            _iResettableObjects = elements.ToArray();
            _winRule.CheckWinCompleted += WinRuleCheckWinCompleted;
        }

        void WinRuleCheckWinCompleted(WinRule sender, CheckWinArgs e)
        {
            if (!e.IsWin)
            {
                // Checks stop before the reset, so any change events the resets raise are not
                // judged; StartCheck then subscribes the rule again.
                _winRule.EndCheck();
                foreach (var resetable in _iResettableObjects)
                {
                    resetable.Reset();
                }
                _winRule.StartCheck();
            }
        }

        protected void OnDestroy()
        {
            _winRule.CheckWinCompleted -= WinRuleCheckWinCompleted;
        }
    }
}
