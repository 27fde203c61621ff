/*
 * Serialized pairing of a LocationEvent with the GameplayAction to run and a run-once flag,
 * exposed read-only. Unlike GameplayOperation, it holds no inventory object.
 */
using System;
using UnityEngine;
using Utilities;

namespace EscapeEngine {
	
	[Serializable]
	public class LocationOperation {
		[SerializeField]
		private bool 					onlyOnce 				= false;
		[SerializeField]
		private LocationEvent 			locationEvent 			= null;
		[SerializeField]
		private GameplayAction 			locationAction 			= null;
		
		public LocationEvent LocationEvent {
			get {
				return locationEvent;
			}
		}
		
		public GameplayAction LocationAction {
			get {
				return locationAction;
			}
		}
		
		public bool IsOnlyOnce {
			get {
				return onlyOnce;
			}
		}
	}
}
