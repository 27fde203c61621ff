/*
 * A continue button that raises OnMentorContinueButtonClickEvent when clicked and is switched on
 * or off by enabling its BoxCollider. Each method fetches the collider if it is missing, so calls
 * made before Awake still work.
 */
using UnityEngine;

namespace EscapeEngine
{
public class MentorContinueButton : MonoBehaviour {
	public delegate void OnMentorContinueButtonClick( MentorContinueButton sender );
	public event OnMentorContinueButtonClick OnMentorContinueButtonClickEvent;

	private BoxCollider _collider;

	private void Awake()
	{
		if( _collider == null ) {
			_collider = gameObject.GetComponent<BoxCollider>();
		}
	}

	private void OnClick()
	{
		if( OnMentorContinueButtonClickEvent != null ) {
			OnMentorContinueButtonClickEvent( this );
		}
	}

	public void Activate()
	{
		if( _collider == null ) {
			_collider = gameObject.GetComponent<BoxCollider>();
		}
		_collider.enabled = true;
	}

	public void Deactivate()
	{
		if( _collider == null ) {
			_collider = gameObject.GetComponent<BoxCollider>();
		}
		_collider.enabled = false;
	}

	/// <summary>
	/// Copies this button's on or off state onto newButton.
	/// </summary>
	public void SetSameValue( MentorContinueButton newButton ) {
		if( _collider == null ) {
			_collider = gameObject.GetComponent<BoxCollider>();
		}
		if( _collider.enabled ) {
			newButton.Activate();
		} else {
			newButton.Deactivate();
		}
	}
}
}
