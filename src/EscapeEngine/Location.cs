using UnityEngine;

/// <summary>
/// Локация - окно с видом на определённое помещение и возможными действиями в нём. Благодаря локациям переход из одного помещения в другое
/// выглядит как поворот головы, а не переход телепортом. Переходы из одной локации в другую происходят кликом по соответствующей стрелочке.
/// </summary>
namespace EscapeEngine 
{
	/// <summary>
	/// Создаёт компонент UIPanel, если его нет на объекте, к которому прикрепляется компонент Location.
	/// </summary>
	[RequireComponent( typeof( UIPanel ) )]
	public class Location : MonoBehaviour {

		private UIPanel _panel;

		#region Properties
	
		/// <summary>
		/// Lazily cached; RequireComponent makes sure a UIPanel exists.
		/// </summary>
		private UIPanel panel {
			get {
				if( _panel == null ) {
					_panel = GetComponent<UIPanel>();
				}
				return _panel;
			}
		}

		[HideInInspector]
        [SerializeField]
        private Utilities.GOID.GOID _goid;
		public Utilities.GOID.GOID ID {
			get  {
				// Для объектов, созданных в сцене
				if( _goid == null || string.IsNullOrEmpty( _goid.Name ) ) {
					_goid = new Utilities.GOID.GOID( gameObject );
				}
				return _goid;
			}
		}

		[HideInInspector]
        [SerializeField]
        private bool _isRoot;
        public bool IsRoot {
			get { return _isRoot; }
		}

		public bool IsActive {
			get { return gameObject.activeSelf; }
			set {
				// SetActive only when the value changes; this affects the GameObject's own flag,
				// not its parents'.
				if( gameObject.activeSelf != value ) {
					gameObject.SetActive( value );
				}
			}
		}

		#endregion
	
		/// <summary>
		/// Активирует данную локацию (ставит её в режим isEnabled = true).
		/// Устанавливает текущий для локации интерфейс контроля.
		/// </summary>
		public virtual void ActivateLocation() {
			// Если локация активирована, то ввести состояние данной локации - активно
			IsActive = true;
		}
	
		/// <summary>
		/// Деактивирует данную локацию.
		/// </summary>
		public virtual void DeactivateLocation() {
			// Если локация не активна, то состояние локации - не активно
			IsActive = false;
		}
	}
}
