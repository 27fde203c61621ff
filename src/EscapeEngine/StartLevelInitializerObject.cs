/*
 * On Awake, resolves the pack config, game, location and inventory singletons, then calls Reinit
 * on the inventory.
 */
using UnityEngine;

namespace EscapeEngine
{
    public class StartLevelInitializerObject : MonoBehaviour
    {
        GameManager _gameManager;

        PackConfigManager _packConfigManager;

        LocationManager _locationManager;

        Inventory _inventory;

        private void Awake()
        {
            _packConfigManager = MonoSingleton<PackConfigManager>.Instance;
            _gameManager = MonoSingleton<GameManager>.Instance;
            _locationManager = MonoSingleton<LocationManager>.Instance;
            _inventory = MonoSingleton<Inventory>.Instance;
            _inventory.Reinit();
        }

    }
}
