/*
 * Shows and hides one shared full-screen blackout sprite by counting enable and disable requests,
 * so overlapping callers keep it visible until each has released it. The sprite is built lazily
 * from a prefab placed under the first child of the UI root, and every request ends in a recount
 * that sets its visibility.
 */
using UnityEngine;

public static class BlackoutController{

	private static int _blackoutCounter;
	
	private static UISprite _blackoutSprite = null;
	private static UISprite BlackoutSprite {
		get {
			// The Equals(null) check catches a Unity object that was destroyed while the C#
			// reference remains, so a fresh panel is instantiated after the old one is gone.
			if (_blackoutSprite == null || _blackoutSprite.Equals(null)) {
				GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("UI/BlackoutPanel", typeof(GameObject)));
				_blackoutSprite = go.GetComponentInChildren<UISprite>();
				GameObject localRoot = GameObject.Find("UI Root");
				go.transform.parent = localRoot.transform.GetChild(0);
				_blackoutSprite.transform.localPosition = Vector3.zero;
				go.transform.localPosition = Vector3.zero;
				_blackoutSprite.SetAnchor(localRoot, 0, 0, 0, 0);
			}

			return _blackoutSprite;
		}
	}
	
	public static void SetEnableBlackout (bool enabled) {
		if (enabled) {
			_blackoutCounter++;
		} else {
			_blackoutCounter--;
		}
		
		SetActiveBlackoutIfNeed();
	}
	
	public static void SetEnableBlackout (bool enabled, GameObject parentObject) {
		
 		if (!BlackoutSprite.gameObject.transform.parent.Equals(parentObject.transform)) {
			BlackoutSprite.gameObject.transform.parent = parentObject.transform;
		}
 		
		SetEnableBlackout(enabled);
	}
	
	private static void SetActiveBlackoutIfNeed () {
		if (_blackoutCounter > 0) {
			BlackoutSprite.enabled = true;
		} else {
			// Extra disables push the counter below zero; resetting it here means one later enable
			// shows the blackout again, e.g. -2 becomes 0, then an enable makes it 1.
			_blackoutCounter = 0;
			BlackoutSprite.enabled = false;
		}
	}
}
