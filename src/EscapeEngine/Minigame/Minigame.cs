/*
 * Runs a minigame location. Entering it resets the puzzle, starts the WinRule's checks and fires
 * the operations tied to the entry events. A win reported by the rule stops the checks and fires
 * the win operations. _isWin, _isStartedMinigame, showContentAfterWin and selfRestored decide
 * whether re-entering restarts the puzzle, keeps it or only shows it again. Save and Restore keep
 * only the win flag, in one XML file per minigame ID.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;

using UnityEngine;
using EscapeEngine.Math;
using EscapeEngine.EventArgs;

namespace EscapeEngine.Minigame
{   
	[ExecuteInEditMode]
	public class Minigame : Location, ISerializableObject
	{
		[SerializeField]
		private WinRule _winRule;
		
		[SerializeField]
		private List<MinigameOperation> _minigameOperations = new List<MinigameOperation>();
        [HideInInspector]
        [SerializeField]
        public bool showContentAfterWin = true;
		[HideInInspector]
		[SerializeField]
		public bool selfRestored = true;
		
		private bool _isWin;
		private bool _isStartedMinigame = false;

        private IResettable[] _iResettableObjects;
        private GameplayObject[] _gameplayObject;
	 	
		public WinRule WinRule { get { return _winRule; } }
		public MinigameOperation[] OperationsList { get { return _minigameOperations.ToArray(); } }
        public bool IsWin { get { return _isWin; } }
        public GameplayObject[] GetGameplayObjects()
        {
            if (_gameplayObject == null)
            {
                _gameplayObject = GetComponentsInChildren<GameplayObject>(true);
            }
            return _gameplayObject;
        }
		
		void Awake()
		{
		    this._iResettableObjects = this.GetInterfaceComponentsInChildren<IResettable>();
            this.ResetMinigame();
            _winRule.CheckWinCompleted += WinRuleCheckWinCompleted;
		}

        private void ResetMinigame()
        {
            _isWin = false;
            _winRule.EndCheck();
            foreach (IResettable resettable in _iResettableObjects)
            {
                resettable.Reset();
            }
        }
		
		private void StartMinigame()
		{
            if (IsWin)
            {
                if (showContentAfterWin == true)
                {
                    this.IsActive = true;
                }
                return;
            }
            this.IsActive = true;
            // When selfRestored is false, re-entering after the first run keeps the puzzle as it
            // was left and fires no entry operations.
            if (!selfRestored && _isStartedMinigame)
            {
                return;
            }
            this.ResetMinigame();
            _winRule.StartCheck();
            // Exactly one of the first-time or not-first-time events fires, followed by
            // RunMiniGame, each in list order.
            if (_isStartedMinigame)
            {
                this.ProcessOperations(MinigameEvent.RunMiniGameNotFirstTime);
            }
            else
            {
                this.ProcessOperations(MinigameEvent.RunMiniGameFirstTime);
            }
            this.ProcessOperations(MinigameEvent.RunMiniGame);
            _isStartedMinigame = true;
		}

		private void EndMinigame()
		{
			this.ProcessOperations(MinigameEvent.LeaveMinigame);
		}

		public override void ActivateLocation()
		{
            this.StartMinigame();
		}
		
		public override void DeactivateLocation()
		{
            // LeaveMinigame fires only on leaving a started, unsolved, active minigame that
            // restores itself. The rule is not stopped here; the next StartMinigame calls EndCheck
            // through ResetMinigame before StartCheck, so handlers are not doubled.
            if ((this.IsActive) && (_isStartedMinigame) && (selfRestored) && (!this.IsWin))
			{
				this.EndMinigame();
			}
			// With showContentAfterWin true the minigame stays active after leaving, won or not.
			if (showContentAfterWin == false)
            {
                this.IsActive = false;
            }
		}
		
		private void WinRuleCheckWinCompleted(WinRule sender, CheckWinArgs e)
		{
			// A false result also clears _isWin, but only a win stops the checks and fires the
			// WinMinigame operations.
			_isWin = e.IsWin;

			if (_isWin)
			{
				_winRule.EndCheck();
				this.ProcessOperations(MinigameEvent.WinMinigame);
			}
		}
		
		private void ProcessOperations(MinigameEvent minigameEvent)
		{
			for (int i = 0; i < _minigameOperations.Count; i++) 
			{
				MinigameOperation minigameOperation = _minigameOperations[i];
				if (minigameOperation.MinigameEvent == minigameEvent)
				{
					minigameOperation.MinigameAction.Invoke();
				}
			}
		}

        public void Save()
        {
            var data = new EscapeEngine.MinigameSerialization();
            data.ID = this.ID.ID;
            data.state = this.IsWin;
            // For ID 7 this writes SavedData/Minigames/MG7.xml under persistentDataPath.
            string savePath = Path.Combine(Application.persistentDataPath, "SavedData/Minigames/" + "MG" + ID.ID + ".xml");
            data.WriteFile(savePath);
        }

        public void Restore(IXmlSerialization settings)
        {
            // The cast throws if settings is not a MinigameSerialization; only the win flag is
            // restored, not _isStartedMinigame.
            MinigameSerialization data = (MinigameSerialization)settings;
            _isWin = data.state;
        }

		protected void OnDestroy()
		{
			_winRule.EndCheck();
			_winRule.CheckWinCompleted -= WinRuleCheckWinCompleted;
		}
	}
}
