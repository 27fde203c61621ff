/*
 * On click, plays the tap sound through the GameManager singleton, hides the game mentor and
 * deactivates this object.
 */
using UnityEngine;

using EscapeEngine;

public class MentorHiderController : MonoBehaviour 
{
	void OnClick()
	{
        Debug.Log("!!!!!!!!!!!!!!!");
        MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
        MentorController.HideGameMentor();
        gameObject.SetActive(false);
	}
}
