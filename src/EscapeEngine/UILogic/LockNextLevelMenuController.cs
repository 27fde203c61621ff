using UnityEngine;
using EscapeEngine.GameLogic;

namespace EscapeEngine.UILogic
{	
	/// <summary>
	/// Lock next level menu controller.
	/// </summary>
	public class LockNextLevelMenuController : MonoBehaviour
	{
		/// <summary>
		/// The main text.
		/// </summary>
		[SerializeField]
		private UILabel mainText;
		
		/// <summary>
		/// Raises the enable event.
		/// </summary>
		void OnEnable()
		{
			// if main text was not noticed
			if (mainText == null)
			{
				// Leaving early keeps a screen with no label from touching the pack data.
				return;
			}
			
			// set text regarding to opened/closed the next pack
			if (! PackConfigManager.Instance.GetPackByIndex(1).IsPackOpen)
			{
				mainText.text = Localization.Get("mentor_bonus_pack1_text");
			}
			else
			{
				mainText.text = Localization.Get("mentor_bonus_pack2_text");
			}
		}
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update ()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					// The back key acts like Skip and goes to level selection.
					OnSkipButtonClick();
				}
			}
		}
		
		/// <summary>
		/// Raises the continue button click event.
		/// </summary>
		public void OnContinueButtonClick()
		{
			Application.LoadLevel("BonusMenu");
		}
		
		/// <summary>
		/// Raises the skip button click event.
		/// </summary>
		public void OnSkipButtonClick()
		{
			Application.LoadLevel("SelectLevelMenu");
		}
	}
}
