/*
 * Two win rules that compare each listed object's IsActive and IsVisible with expected values.
 * StateRule checks every block on any change and wins once all of them match at the same time.
 * SequenceStateRule instead needs the blocks to reach their states one after another in array
 * order; it tolerates up to skipFirstFailEvent out-of-order events and loses on a wrong state or
 * on too many such events. Both subscribe to IsVisibleChanged and IsActiveChanged in StartCheck
 * and remove those handlers in EndCheck.
 */
using System;

using UnityEngine;

namespace EscapeEngine.Minigame.WinRules.StateRule
{
    [Serializable]
    public class SequenceStateRule : WinRule
    {
        [SerializeField]
        public StateBlock[] StateBlocks;
        /// <summary>
        /// Changes on these objects count as out-of-order events unless they are also listed in
        /// StateBlocks, since FindIndex gives them -1.
        /// </summary>
        [SerializeField]
        public GameplayObject[] FailGameplayObject;
        /// <summary>
        /// Number of out-of-order events tolerated; 0 or less makes the first such event a loss.
        /// </summary>
        [SerializeField]
        public int skipFirstFailEvent;
        
        /// <summary>
        /// nextCheckIndex is the block expected next. failEventCount counts tolerated wrong events,
        /// and only StartCheck resets it.
        /// </summary>
        private int nextCheckIndex;
        private int failEventCount;

        public override void StartCheck()
        {
            // Both counters start again, so a restarted check begins from the first block.
            this.nextCheckIndex = 0;
            this.failEventCount = 0;
            foreach (var block in StateBlocks)
            {
                // Each event on a block triggers its own check, so two state changes count as two
                // events in the sequence.
                block.gameplayObject.IsVisibleChanged += GameplayObjectIsVisibleChanged;
                block.gameplayObject.IsActiveChanged += GameplayObjectIsActiveChanged;
            }
            foreach (var failObject in FailGameplayObject)
            {
                failObject.IsVisibleChanged += FailGameplayObjectIsVisibleChanged;
                failObject.IsActiveChanged += FailGameplayObjectIsActiveChanged;
            }
        }

        public override void EndCheck()
        {
            foreach (var block in StateBlocks)
            {
                block.gameplayObject.IsVisibleChanged -= GameplayObjectIsVisibleChanged;
                block.gameplayObject.IsActiveChanged -= GameplayObjectIsActiveChanged;
            }
            foreach (var failObject in FailGameplayObject)
            {
                failObject.IsVisibleChanged -= FailGameplayObjectIsVisibleChanged;
                failObject.IsActiveChanged -= FailGameplayObjectIsActiveChanged;
            }
        }

        public override GameplayObject[] GetGameplayObjects()
        {
            var gameplayObjects = new GameplayObject[StateBlocks.Length];
            for (int i = 0; i < gameplayObjects.Length; i++)
            {
                gameplayObjects[i] = StateBlocks[i].gameplayObject;
            }
            return gameplayObjects;
        }

        private void GameplayObjectIsVisibleChanged(InteractiveObject sender, bool isVisible)
        {
            this.CheckWin(sender);
        }

        private void GameplayObjectIsActiveChanged(InteractiveObject sender, bool isActive)
        {
            this.CheckWin(sender);
        }

        private void FailGameplayObjectIsVisibleChanged(InteractiveObject sender, bool isVisible)
        {
            this.CheckWin(sender);
        }

        private void FailGameplayObjectIsActiveChanged(InteractiveObject sender, bool isActive)
        {
            this.CheckWin(sender);
        }

        private void CheckWin(InteractiveObject sender)
        {
            // FindIndex returns -1 for any sender outside StateBlocks, and -1 never equals
            // nextCheckIndex.
            int index = Array.FindIndex(StateBlocks, (block) => block.gameplayObject == sender);
            if ((this.nextCheckIndex != index) && (this.failEventCount == 0))
            {
                // The first wrong event is tolerated when skip is above zero, unless the tolerated
                // count plus the blocks already done reaches the block count. Example: 3 blocks,
                // nextCheckIndex 2 and skip 1 give 1 + 2 = 3, a loss at once; with nextCheckIndex
                // 0 it is 1 < 3 and play goes on.
                if (skipFirstFailEvent > 0)
                    if (this.failEventCount == 0)
                    {
                        this.failEventCount++;
                        if (this.failEventCount + nextCheckIndex >= StateBlocks.Length)
                            this.OnCheckWinCompleted(false);
                    }
                    else
                        this.OnCheckWinCompleted(false);
                else
                    if (skipFirstFailEvent > failEventCount)
                    {
                        this.failEventCount++;
                        if (this.failEventCount + nextCheckIndex >= StateBlocks.Length)
                            this.OnCheckWinCompleted(false);
                    }
                    else
                        this.OnCheckWinCompleted(false);
            }
            else
            {
                // After a tolerated wrong event, a later event out of order counts as another wrong
                // event. For example, with skip 2, 3 blocks and index 1, the first wrong event makes
                // the count 1 (1 + 1 < 3). The next wrong one makes it 2, and 2 + 1 = 3 loses.
                if (failEventCount > 0 && this.nextCheckIndex != index)
                {
                    if (skipFirstFailEvent > failEventCount)
                    {
                        this.failEventCount++;
                        if (this.failEventCount + nextCheckIndex >= StateBlocks.Length)
                            this.OnCheckWinCompleted(false);
                    }
                    else
                        this.OnCheckWinCompleted(false);
                }
                else
                {
                    // In order: index is nextCheckIndex here, so it is within range.
                    var block = StateBlocks[index];
                    // A sender in its turn but with the wrong state sends the sequence back to
                    // block 0 and reports a loss; failEventCount is left as it was.
                    if (block.isActive != block.gameplayObject.IsActive || block.isVisible != block.gameplayObject.IsVisible)
                    {
                        this.nextCheckIndex = 0;
                        this.OnCheckWinCompleted(false);
                    }
                    else
                    {
                        // Example: with 3 blocks, correct events for blocks 0, 1 and 2 raise
                        // nextCheckIndex to 3 and report a win; the earlier correct steps report
                        // nothing.
                        this.nextCheckIndex++;
                        if (this.nextCheckIndex == this.StateBlocks.Length)
                        {
                            OnCheckWinCompleted(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Expected state for one object. Both flags default to true, so a block left at its defaults
    /// needs the object active and visible.
    /// </summary>
    [Serializable]
    public class StateBlock
    {
        public GameplayObject gameplayObject;
        public bool isActive = true;
        public bool isVisible = true;
    }

    [Serializable]
    public class StateRule : WinRule
    {
        [SerializeField]
        public StateBlock[] StateBlocks;

        public override void StartCheck()
        {
            // With an empty StateBlocks nothing is subscribed, so neither result is ever reported.
            foreach (var block in StateBlocks)
            {
                block.gameplayObject.IsVisibleChanged += GameplayObjectIsVisibleChanged;
                block.gameplayObject.IsActiveChanged += GameplayObjectIsActiveChanged;
            }
        }

        public override void EndCheck()
        {
            foreach (var block in StateBlocks)
            {
                block.gameplayObject.IsVisibleChanged -= GameplayObjectIsVisibleChanged;
                block.gameplayObject.IsActiveChanged -= GameplayObjectIsActiveChanged;
            }
        }

        public override GameplayObject[] GetGameplayObjects()
        {
            var gameplayObjects = new GameplayObject[StateBlocks.Length];
            for (int i = 0; i < gameplayObjects.Length; i++)
            {
                gameplayObjects[i] = StateBlocks[i].gameplayObject;
            }
            return gameplayObjects;
        }

        private void GameplayObjectIsVisibleChanged(InteractiveObject sender, bool isVisible)
        {
            CheckWin();
        }

        private void GameplayObjectIsActiveChanged(InteractiveObject sender, bool isActive)
        {
            CheckWin();
        }

        private void CheckWin()
        {
            // Any mismatch ends with a loss, so a loss is reported on every change until the last
            // block matches.
            foreach (var stateBlock in StateBlocks)
            {
                if (stateBlock.isActive != stateBlock.gameplayObject.IsActive ||
                    stateBlock.isVisible != stateBlock.gameplayObject.IsVisible)
                {
                    OnCheckWinCompleted(false);
                    return;
                }
            }

            // A win is reported again on each further change while all blocks still match, unless
            // EndCheck has removed the handlers.
            OnCheckWinCompleted(true);
        }
    }
}
