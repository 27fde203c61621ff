/*
 * Holds inspector-set flags for whether the left and right transition buttons are used, together
 * with the transition object for each, exposed only through getters.
 */
using UnityEngine;

namespace EscapeEngine
{
public class LocationTransitionController : MonoBehaviour {
	[SerializeField]
	bool useLeftButton;
	[SerializeField]
	GameObject leftButtonTransition;
	[SerializeField]
	bool useRightButton;
	[SerializeField]
	GameObject rightButtonTransition;

	public bool IsLeftButtonUsed()
	{
		return useLeftButton;
	}

	public bool IsRightButtonUsed()
	{
		return useRightButton;
	}

	public GameObject GetLeftButtonTransition()
	{
		return leftButtonTransition;
	}

	public GameObject GetRightButtonTransition()
	{
		return rightButtonTransition;
	}

}
}
