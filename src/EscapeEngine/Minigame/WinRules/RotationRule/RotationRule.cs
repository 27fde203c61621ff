/*
 * Win rule that, on any rotation change among its blocks, reports a win only when each block's
 * object has a Rotation equal to one of that block's allowed angles, and a loss otherwise.
 */
using System;

using UnityEngine;

using EscapeEngine.Math;
using EscapeEngine.EventArgs;

namespace EscapeEngine.Minigame.WinRules.RotationRule
{
    [Serializable]
    public class RotationBlock
    {
        public GameplayObject gameplayObject;
        /// <summary>
        /// Listing several angles accepts any of them, e.g. {0, 180} accepts either value.
        /// </summary>
        public int[] angles;
    }

    [Serializable]
    public class RotationRule : WinRule
    {
        public RotationBlock[] RotationBlocks;

        public override void StartCheck()
        {
            foreach (var rotationBlock in RotationBlocks)
            {
                rotationBlock.gameplayObject.RotationChanged += CheckWin;
            }
        }

        public override void EndCheck()
        {
            foreach (var rotationBlock in RotationBlocks)
            {
                rotationBlock.gameplayObject.RotationChanged -= CheckWin;
            }
        }

        public override GameplayObject[] GetGameplayObjects()
        {
            var gameplayObjects = new GameplayObject[RotationBlocks.Length];
            for (int i = 0; i < gameplayObjects.Length; i++)
            {
                gameplayObjects[i] = RotationBlocks[i].gameplayObject;
            }
            return gameplayObjects;
        }

        private void CheckWin(GameplayObject sender, RotationChangedArgs e)
        {
            // A loss is reported on every change that leaves any block wrong, not only on the last
            // change.
            foreach (var rotationBlock in RotationBlocks)
            {
                bool isRightRotation = false;
                foreach (int angle in rotationBlock.angles)
                {
                    // Equality is exact on int values and no wrapping is done here, so 360 does
                    // not match an angle of 0.
                    if (rotationBlock.gameplayObject.Rotation == angle)
                    {
                        isRightRotation = true;
                        break;
                    }
                }
                if (!isRightRotation)
                {
                    OnCheckWinCompleted(false);
                    return;
                }
            }
            OnCheckWinCompleted(true);
        }
    }
}
