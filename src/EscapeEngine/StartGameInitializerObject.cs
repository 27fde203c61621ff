/*
 * On Awake, resolves the pack config and game manager singletons and initialises video ads through
 * the game manager's helper.
 */
using UnityEngine;

namespace EscapeEngine
{
    public class StartGameInitializerObject : MonoBehaviour
    {
        private GameManager _gameManager;

        private PackConfigManager _packConfigManager;

        private void Awake()
        {
            _packConfigManager = MonoSingleton<PackConfigManager>.Instance;
            _gameManager = MonoSingleton<GameManager>.Instance;


            _gameManager.videoAdHelper.InitVideoAd();
        }
    }
}
