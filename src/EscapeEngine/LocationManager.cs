/*
 * Tracks which Location is shown and keeps a navigation stack so the player can step back. Init
 * collects the locations, falling back to FindObjectsOfTypeAll when none are assigned, and then
 * shows the root. PushLocation and PopLocation move along the stack. Each switch raises
 * OnSwitchLocationEvent, and on Android the Escape key performs a pop.
 */
using System.Collections.Generic;
using UnityEngine;
using EscapeEngine;
using System;

namespace EscapeEngine
{
    public class LocationManager : MonoSingleton<LocationManager>
    {
        public delegate void OnSwitchLocation(Location location);

        public event OnSwitchLocation OnSwitchLocationEvent;

        [SerializeField]
        public List<Location> Locations;

        public Location rootLocation;

        public Location currentLocation;

        private List<Location> _locationsStack = new List<Location>();

        protected override void Init()
        {
            if (Locations == null || Locations.Count == 0)
            {
                Locations = new List<Location>((Location[])UnityEngine.Object.FindObjectsOfTypeAll(typeof(Location)));
            }

            SwitchToRootLocation();
        }

        private void Update()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    PopLocation();
                }
            }
        }

        public void SwitchToRootLocation()
        {
            Debug.Log("Switch");

            // Resets navigation so the stack holds only root locations.
            _locationsStack.Clear();

            for (int i = 0; i < Locations.Count; i++)
            {
                Location location = Locations[i];
                // Every location marked IsRoot is activated, stacked and announced; if several
                // are, the last one is left as rootLocation and currentLocation.
                if (location.IsRoot)
                {
                    rootLocation = location;
                    currentLocation = rootLocation;
                    location.ActivateLocation();
                    _locationsStack.Add(location);

                    if (OnSwitchLocationEvent != null)
                    {
                        OnSwitchLocationEvent(location);
                    }
                }
                else
                {
                    location.DeactivateLocation();
                }
            }
        }

        private void SwitchToLocation(Location location)
        {
            // Deactivating all locations first leaves the target as the only active one among
            // Locations.
            for (int i = 0; i < Locations.Count; i++)
            {
                Locations[i].DeactivateLocation();
            }

            location.ActivateLocation();
            currentLocation = location;

            if (OnSwitchLocationEvent != null)
            {
                OnSwitchLocationEvent(location);
            }
        }

        /// <summary>
        /// Example: with stack [Root, A], Push(B, true, true) gives [Root, B], while Push(B, false)
        /// shows B but leaves [Root, A], so a later pop returns to Root. Removing the current entry
        /// requires a non-empty stack.
        /// </summary>
        public void PushLocation(Location location, bool addTolocationsStack, bool RemoveCurrentLocationFromLocationsStack = false)
        {

            if (RemoveCurrentLocationFromLocationsStack)
            {
                _locationsStack.RemoveAt(_locationsStack.Count - 1);
            }

            if (addTolocationsStack)
            {
                _locationsStack.Add(location);
            }

            SwitchToLocation(location);

        }

        public void PopLocation()
        {
            int stackCount = _locationsStack.Count;

            // The bottom entry is the root, so a stack of one or zero entries is left alone and no
            // sound plays.
            if (stackCount <= 1)
            {
                // Dont pop last location in stack
                return;
            }

            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");

            Location previous = _locationsStack[stackCount - 2];

            // The switch happens before the top entry is removed; for [Root, A] the result is Root
            // shown and stack [Root].
            SwitchToLocation(previous);

            _locationsStack.RemoveAt(stackCount - 1);
        }
    }
}
