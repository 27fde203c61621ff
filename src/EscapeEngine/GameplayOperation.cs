/*
 * Serialized pairing of a GameplayEvent with the GameplayAction to run, plus a run-once flag and
 * an InventoryObject. The fields are set through Unity serialization and are exposed read-only.
 */
using System;
using UnityEngine;
using Utilities;

namespace EscapeEngine {
	
	[Serializable]
	public class GameplayOperation {
		[SerializeField]
		private bool 					onlyOnce 				= false;
		[SerializeField]
		private GameplayEvent 			gameEvent 				= null;
		[SerializeField]
		private GameplayAction 			gameAction 				= null;
		[SerializeField]
		private InventoryObject 	holdingInventoryObject	= null;
		
		public GameplayEvent GameEvent {
			get {
				return gameEvent;
			}
		}
		
		public GameplayAction GameAction {
			get {
				return gameAction;
			}
		}
		
		public bool IsOnlyOnce {
			get {
				return onlyOnce;
			}
		}
		
		public InventoryObject HoldingInventoryObject {
			get {
				return holdingInventoryObject;
			}
		}
	}
}
