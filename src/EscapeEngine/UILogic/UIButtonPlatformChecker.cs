/*
 * On Awake, deactivates its own GameObject when the Inspector type is btn_MoreGames or
 * btn_Facebook, and leaves it active for btn_Bonus.
 */
using UnityEngine;
using EscapeEngine;


namespace EscapeEngine.UILogic
{ 
	public class UIButtonPlatformChecker : MonoBehaviour
	{
		public enum UIButtonType
		{
			btn_MoreGames,
			btn_Bonus,
			btn_Facebook
		}

		public UIButtonType currentButtonType = UIButtonType.btn_Bonus;
		


		void Awake ()
		{
			
			switch (currentButtonType)
			{
				case UIButtonType.btn_Bonus:
				{
					break;
				}
				case UIButtonType.btn_MoreGames:
				{
					gameObject.SetActive(false);
					break;
				}
				case UIButtonType.btn_Facebook:
				{
					gameObject.SetActive(false);
					break;
				}
				
			}
			

		}
	}
}
