/*
 * Serialized pairing of a MinigameEvent with the GameplayAction to run and a run-once flag, all
 * exposed read-only.
 */
using System;
using UnityEngine;
using Utilities;

namespace EscapeEngine {
	
	[Serializable]
	public class MinigameOperation {

		[SerializeField]
		private bool 					onlyOnce 				= false;
		[SerializeField]
		private GameplayAction 			minigameAction 			= null;
		/// <summary>
		/// Defaults to LeaveMinigame when no other value is serialized.
		/// </summary>
		[SerializeField]
		private MinigameEvent 			minigameEvent 			= MinigameEvent.LeaveMinigame;

		public MinigameEvent MinigameEvent {
			get {
				return minigameEvent;
			}
		}
		
		public GameplayAction MinigameAction {
			get {
				return minigameAction;
			}
		}
		
		public bool IsOnlyOnce {
			get {
				return onlyOnce;
			}
		}
	}
}
