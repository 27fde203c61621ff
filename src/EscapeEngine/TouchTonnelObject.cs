/*
 * Gives a UI widget a touch collider and an active switch that turns the widget, its collider and
 * its game object on or off together. The collider, widget and identifier are fetched lazily and
 * cached, and a missing collider is created with NGUITools.AddWidgetCollider.
 */
using UnityEngine;

namespace EscapeEngine
{
	[RequireComponent(typeof(UIWidget))]
	public class TouchTonnelObject : MonoBehaviour 
	{

		
		private Collider _colliderComponent;

		public virtual Collider ColliderComponent {
			get {
				if (_colliderComponent == null)
				{
					_colliderComponent = gameObject.GetComponent<Collider>();
					if (_colliderComponent == null)
					{
						NGUITools.AddWidgetCollider(gameObject);
						_colliderComponent = gameObject.GetComponent<Collider>();
					}
				}
			
				return _colliderComponent;
			}
		}

		private UIWidget _widgetComponent;
		public UIWidget WidgetComponent
		{
			get
			{
				if (_widgetComponent == null)
				{
					_widgetComponent = gameObject.GetComponent<UIWidget>();
				}

				return _widgetComponent;
			}
		}

		
		[HideInInspector]
		[SerializeField]
		Utilities.GOID.GOID _goid;
		public Utilities.GOID.GOID ID
		{
			get
			{
				// A serialized GOID whose name is empty is rebuilt from this game object, so an
				// unnamed identifier is never returned.
				if (_goid == null || string.IsNullOrEmpty(_goid.Name))
				{
					_goid = new Utilities.GOID.GOID(gameObject);
				}

				return _goid;
			}
		}

		
		public bool IsActive
		{
			get
			{
				return WidgetComponent.enabled
						&& ColliderComponent.enabled
						&& gameObject.activeSelf;
			}
						
			set
			{
				// The change is keyed on the widget's enabled flag alone; when it already equals
				// value, the collider and game object are left as they are.
				if (WidgetComponent.enabled != value)
				{
					WidgetComponent.enabled = value;
					ColliderComponent.enabled = value;
					gameObject.SetActive(value);
				}
			}
		}

		
		public void ActivateObject()
		{
			IsActive = true;
		}
		
		public void DeactivateObject()
		{
			IsActive = false;
		}
	}
}
