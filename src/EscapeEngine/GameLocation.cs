using System.Collections.Generic;
using UnityEngine;
using EscapeEngine;

/// <summary>
/// Локация - окно с видом на определённое помещение и возможными действиями в нём. Благодаря локациям переход из одного помещения в другое
/// выглядит как поворот головы, а не переход телепортом. Переходы из одной локации в другую происходят кликом по соответствующей стрелочке.
/// </summary>
namespace EscapeEngine
{
	public class GameLocation : Location {
		[SerializeField]
		private List<LocationOperation> operationsList = new List<LocationOperation>();

		public LocationOperation[] OperationsList {
			get { return operationsList.ToArray(); }
		}

		/// <summary>
		/// Активирует данную локацию (ставит её в режим isEnabled = true).
		/// Устанавливает текущий для локации интерфейс контроля.
		/// </summary>
		public override void ActivateLocation() {
			// Если локация активирована, то ввести состояние данной локации - активно
			IsActive = true;
			// Activated before EnterLocation operations run, so those actions see an active
			// location.
			ProcessOperations( LocationEvent.EnterLocation );
		}

		/// <summary>
		/// Деактивирует данную локацию.
		/// </summary>
		public override void DeactivateLocation() {
			// Если локация не активна, то состояние локации - не активно
			IsActive = false;
			// Deactivated before LeaveLocation operations run, so those actions see an inactive
			// location.
			ProcessOperations( LocationEvent.LeaveLocation );
		}

		#region Private Methods

		private void ProcessOperations( LocationEvent locationEvent ) {
			// All matching actions run first; then a second pass removes the one-time ones.
			for( int i = 0; i < operationsList.Count; i++ ) {
				var locOperation = operationsList[i];
				if( locOperation.LocationEvent == locationEvent ) {
					locOperation.LocationAction.Invoke();
				}
			}
			// Iterates backward so RemoveAt does not shift entries not yet visited.
			for( int i = operationsList.Count - 1; i >= 0; i-- ) {
				var locOperation = operationsList[i];
				if( locOperation.LocationEvent == locationEvent ) {
					if( locOperation.IsOnlyOnce ) {
						operationsList.RemoveAt( i );
					}
				}
			}
		}

		#endregion
	}
}
