/*
 * Shows or hides its UILabel by enabling it, fetching the label lazily, and can copy that state to
 * another label.
 */
using UnityEngine;

namespace EscapeEngine
{
public class MentorContinueLabel : MonoBehaviour {
	private UILabel _label;

	private UILabel label {
		get {
			if( _label == null ) {
				_label = GetComponent<UILabel>();
			}
			return _label;
		}
	}

	public void Activate() {
		label.enabled = true;
	}

	public void Deactivate()
	{
		label.enabled = false;
	}

	public void SetSameValue( MentorContinueLabel newLabel ) {
		if( label.enabled ) {
			newLabel.Activate();
		} else {
			newLabel.Deactivate();
		}
	}
}
}
