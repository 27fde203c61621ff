/*
 * Drives the left or right location-change button. A click pushes the location linked for this
 * side by the current location's transition controller, or else pops back. LocationManager's
 * switch event decides visibility for each new location, and GameManager's ad change event raises
 * or lowers the anchor offset. Both subscriptions are removed in OnDestroy.
 */
using UnityEngine;
using EscapeEngine;

public class UIChangeLocationButtonController : MonoBehaviour {

	public enum ChangeLocationButtonType
	{
		LeftButton,
		RightButton
	}

	public ChangeLocationButtonType buttonType;
	private LocationManager _locationManager; 
	
	GameManager manager;

	bool wasInit;
	
	/// <summary>
	/// The switch subscription is removed only in OnDestroy, so it survives while the object is
	/// inactive and a later switch can turn a hidden button back on.
	/// </summary>
	public void Awake()
	{
		_locationManager = LocationManager.Instance;
		_locationManager.OnSwitchLocationEvent += HandleOnSwitchLocationEvent;
	}
	
	// Use this for initialization
	void Start () {
		
		// OnEnable runs before Start, so Init's guard makes this call do nothing when the object
		// started active.
		Init();
		CheckLocationButtonState(_locationManager.rootLocation);
	}

	private void OnEnable()
	{
		Init();
		// The anchor offset is reapplied each time the button is shown.
		CheckAdDY();
	}
	
	public void OnDestroy()
	{
		if(_locationManager != null)
		{
			_locationManager.OnSwitchLocationEvent -= HandleOnSwitchLocationEvent;
		}
		
		if(manager != null && !manager.Equals(null))
		{
			manager.OnAdChanged -= CheckAdDY;
		}
	}

	public void OnClick () {

		Debug.Log ("OnClick");
		if (_locationManager.currentLocation != null)
		{
			LocationTransitionController transitionController = _locationManager.currentLocation.gameObject.GetComponent<LocationTransitionController>();
			
            MentorController.HideGameMentor();
			// A push happens only when this side is marked used and has a target; any other case,
			// including no transition controller, falls through to PopLocation.
			if (transitionController != null && buttonType == ChangeLocationButtonType.LeftButton && transitionController.IsLeftButtonUsed() && transitionController.GetLeftButtonTransition() != null)
			{
				GameManager.Instance.AudioManager.PlaySound("Tap the screen");
				_locationManager.PushLocation(transitionController.GetLeftButtonTransition().GetComponent<GameLocation>(), true);
				return;
			}
			else if (transitionController != null && buttonType == ChangeLocationButtonType.RightButton && transitionController.IsRightButtonUsed() && transitionController.GetRightButtonTransition() != null)
			{
				GameManager.Instance.AudioManager.PlaySound("Tap the screen");
				_locationManager.PushLocation(transitionController.GetRightButtonTransition().GetComponent<GameLocation>(), true);
				return;
			}
		}
		// use simple location manager
		_locationManager.PopLocation();
	}

	private void HandleOnSwitchLocationEvent (Location location)
	{	
		LocationTransitionController transition = location.gameObject.GetComponent<LocationTransitionController>();

		if (transition != null)
		{
			CheckLocationButtonState(location);
		}
		else
		{
			
			// Without a transition controller the right button is hidden, and the left button acts
			// as a back button shown only away from the root location.
			if (buttonType == ChangeLocationButtonType.RightButton)
			{
				gameObject.SetActive(false);
				return;
			}
			if (location.IsRoot)
			{
				gameObject.SetActive(false);
			}
			else 
			{
				if (!gameObject.activeSelf)
				{
					gameObject.SetActive(true);
				}
			}
		}
	}

	private void CheckLocationButtonState(Location location)
	{
		Debug.Log ("Check");
		if (location == null)
		{
			return;
		}
		LocationTransitionController transition = location.gameObject.GetComponent<LocationTransitionController>();
		if (transition != null)
		{
			Debug.Log ("Check not nulll");
			if (buttonType == ChangeLocationButtonType.LeftButton)
			{
				if (transition.IsLeftButtonUsed())
				{
					gameObject.SetActive(true);
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
		
			if (buttonType == ChangeLocationButtonType.RightButton)
			{
				if (transition.IsRightButtonUsed())
				{
					gameObject.SetActive(true);
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
		}
		else 
		{
			// Here a location without a transition controller hides both buttons, unlike the
			// switch handler, which keeps the left button on non-root locations.
			Debug.Log ("Not active");
			gameObject.SetActive(false);
			
		}
		
	}
	
	private void Init()
	{
		// Guard keeps OnAdChanged from being subscribed twice when both OnEnable and Start call
		// Init.
		if (wasInit)
		{
			return;
		}
		manager = GameManager.Instance;
		manager.OnAdChanged += CheckAdDY;
		wasInit = true;
		

	}
	
	private void CheckAdDY()
	{
		// Sets the anchor's vertical pixel offset to 140 with ads enabled and 50 otherwise,
		// keeping its x offset.
		if (GameManager.Instance.bIsAdsEnabled)
		{
			Vector2 pixelOffset = GetComponent<UIAnchor>().pixelOffset;
			pixelOffset.y = 140;
			GetComponent<UIAnchor>().pixelOffset = pixelOffset;
		}
		else
		{
			Vector2 pixelOffset = GetComponent<UIAnchor>().pixelOffset;
			pixelOffset.y = 50;
			GetComponent<UIAnchor>().pixelOffset = pixelOffset;
		}
	}
}
