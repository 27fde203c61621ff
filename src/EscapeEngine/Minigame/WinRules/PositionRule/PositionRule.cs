/*
 * Win rule that listens for position changes on the configured objects and, on each change, checks
 * whether every object stands on one of its allowed positions.
 */
using System;

using EscapeEngine.Math;
using EscapeEngine.EventArgs;

using UnityEngine;

namespace EscapeEngine.Minigame.WinRules.PositionRule
{
    [Serializable]
    public class PositionBlock
    {
        public GameplayObject gameplayObject;
        public Vector2i[] positions;
    }

    [Serializable]
    public class PositionRule : WinRule
    {	
        [SerializeField]
        public PositionBlock[] PositionBlocks;
	 	
		public override void StartCheck()
		{
			foreach (var block in PositionBlocks)
			{
				block.gameplayObject.PositionChanged += CheckWin;
			}
		}
		
		public override void EndCheck()
		{
			foreach (var block in PositionBlocks)
			{
				block.gameplayObject.PositionChanged -= CheckWin;
			}
		}

        public override GameplayObject[] GetGameplayObjects()
        {
            var gameplayObjects = new GameplayObject[PositionBlocks.Length];
            for (int i = 0; i < gameplayObjects.Length; i++)
            {
                gameplayObjects[i] = PositionBlocks[i].gameplayObject;
            }
            return gameplayObjects;
        }
		
		private void CheckWin(GameplayObject sender, PositionChangedArgs e)
		{
			// Every block is checked again whichever object moved; the first block that is on none
			// of its positions ends the check with a loss.
			foreach (var block in PositionBlocks)
			{
				bool isRightPosition = false;
				// Example: positions {(1,2),(3,4)} accept an object at (3,4). A block with an
				// empty positions array can never match, so the rule then never reports a win.
				foreach (var position in block.positions)
				{
					if (block.gameplayObject.Position == position)
					{
						isRightPosition = true;
						break;
					}
				}
				
				if (!isRightPosition)
				{
					OnCheckWinCompleted(false);
					return;
				}
			}
			OnCheckWinCompleted(true);
		}
    }
}
