using UnityEngine;

namespace EscapeEngine.UILogic
{
	/// <summary>
	/// UI inventory caption controller for controlling caption of level in inventory UI.
	/// </summary>
	public class UIInventoryCaptionController : MonoBehaviour {
		private void Start() {
			// A negative pack or level index means no level is active, so a fixed caption is shown
			// instead of a localized level name.
			if(MonoSingleton<PackConfigManager>.Instance.ActualPackIndex < 0 ||
				MonoSingleton<PackConfigManager>.Instance.ActualLevelIndex < 0) {
				gameObject.GetComponent<UILabel>().text = "Inventory";
			}else{
				gameObject.GetComponent<UILabel>().text = Localization.Get(MonoSingleton<PackConfigManager>.Instance.GetActualLevel().LevelName);
			}
		}
	}
}
