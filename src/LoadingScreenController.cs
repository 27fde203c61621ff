/*
 * Whenever enabled, moves this object under a found camera, 50 units up, at unit scale.
 */
using EscapeEngine.UILogic;

using UnityEngine;

public class LoadingScreenController : MonoBehaviour {
	
	private void OnEnable() {
		transform.parent = FindObjectOfType<Camera>().transform;
		transform.localPosition = Vector3.zero + Vector3.up*50;
		transform.localScale = Vector3.one;
	}
}
