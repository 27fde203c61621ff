/*
 * Base behaviour for clickable scene objects that carry a serialized list of gameplay operations,
 * each pairing an event with an action. The protected ProcessOperations overloads take either a
 * gameplay event or the selected inventory object; matching actions run in list order, and
 * one-shot ones are then removed. Active and visible state raise change events only on an actual
 * change, with visibility being the attached UIWidget's enabled flag. GetOperationsIDs and
 * RemoveFinishedOperations capture the operation list as action IDs and later cut it back to those
 * IDs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EscapeEngine
{
    [RequireComponent(typeof(UIWidget))]
    public abstract class InteractiveObject : MonoBehaviour
    {
        protected Collider _colliderComponent;

        private UIWidget _widgetComponent;

        [SerializeField, HideInInspector]
        private Utilities.GOID.GOID _goid;

        private bool _isActive = true;

        /// <summary>
        /// Edited in the inspector; ProcessOperations and RemoveFinishedOperations shrink it at
        /// runtime.
        /// </summary>
        [SerializeField]
        private List<GameplayOperation> operationsList = new List<GameplayOperation>();

        public event Action<InteractiveObject, bool> IsActiveChanged;

        public event Action<InteractiveObject, bool> IsVisibleChanged;

        public event Action<InteractiveObject> Removing;

        public virtual Collider ColliderComponent
        {
            get
            {
                return _colliderComponent;
            }
        }

        public UIWidget WidgetComponent
        {
            get
            {
                // Cached on first access; RequireComponent makes Unity add a UIWidget alongside
                // this component.
                if (_widgetComponent == null)
                {
                    _widgetComponent = gameObject.GetComponent<UIWidget>();
                }
                return _widgetComponent;
            }
        }

        public Utilities.GOID.GOID ID
        {
            get
            {
                // A GOID whose Name is empty is treated like a missing one and rebuilt from this
                // GameObject.
                if (_goid == null || string.IsNullOrEmpty(_goid.Name))
                {
                    _goid = new Utilities.GOID.GOID(gameObject);
                }
                return _goid;
            }
        }

        public virtual bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                // Setting the same value does nothing, so IsActiveChanged fires only on real
                // transitions.
                if (_isActive != value)
                {
                    _isActive = value;
                    OnActiveChanged(value);
                }
            }
        }

        public bool IsVisible
        {
            get
            {
                return WidgetComponent.enabled;
            }
            set
            {
                if (WidgetComponent.enabled != value)
                {
                    WidgetComponent.enabled = value;
                    OnVisibleChanged(value);
                }
            }
        }

        protected void OnActiveChanged(bool isActive)
        {
            if (IsActiveChanged != null)
            {
                IsActiveChanged(this, isActive);
            }
        }

        protected void OnVisibleChanged(bool isVisible)
        {
            if (IsVisibleChanged != null)
            {
                IsVisibleChanged(this, isVisible);
            }
        }

        /// <summary>
        /// Returns a new array, so callers cannot alter the internal list through it.
        /// </summary>
        public GameplayOperation[] OperationsList
        {
            get
            {
                return operationsList.ToArray();
            }
        }

        public virtual void OnClick()
        {
        }

        protected void ProcessOperations(GameplayEvent gameplayEvent)
        {
            for (int i = 0; i < operationsList.Count; i++)
            {
                GameplayOperation operation = operationsList[i];
                // A plain Click also triggers operations registered for AnyClick.
                if (operation.GameEvent == gameplayEvent ||
                    (gameplayEvent == GameplayEvent.Click && operation.GameEvent == GameplayEvent.AnyClick))
                {
                    operation.GameAction.Invoke();
                }
            } for (int i = operationsList.Count - 1; i >= 0; i--)
            {
                GameplayOperation operation = operationsList[i];
                if (operation.GameEvent == gameplayEvent ||
                    (gameplayEvent == GameplayEvent.Click && operation.GameEvent == GameplayEvent.AnyClick))
                {
                    // One-shot operations are removed only after all matching actions have run.
                    // The loop walks backwards so that RemoveAt does not shift the indices still
                    // to be visited.
                    if (operation.IsOnlyOnce)
                    {
                        operationsList.RemoveAt(i);
                    }
                }
            }
        }

        protected void ProcessOperations(InventoryObject selectedInventoryObject)
        {
            // Runs ClickWithInventoryObject operations tied to the selected item and every
            // AnyClick operation. itemUsed records whether any item-specific operation matched.
            bool itemUsed = false;
            for (int i = 0; i < operationsList.Count; i++)
            {
                GameplayOperation operation = operationsList[i];

                if (operation.GameEvent == GameplayEvent.ClickWithInventoryObject &&
                    operation.HoldingInventoryObject == selectedInventoryObject)
                {
                    itemUsed = true;
                    operation.GameAction.Invoke();
                }
                else if (operation.GameEvent == GameplayEvent.AnyClick)
                {
                    operation.GameAction.Invoke();
                }
            }

            for (int i = operationsList.Count - 1; i >= 0; i--)
            {
                GameplayOperation operation = operationsList[i];
                // && binds tighter than ||, so this reads as an item-specific match or AnyClick,
                // the same set that ran above.
                if (operation.GameEvent == GameplayEvent.ClickWithInventoryObject &&
                    operation.HoldingInventoryObject == selectedInventoryObject ||
                    operation.GameEvent == GameplayEvent.AnyClick)
                {
                    if (operation.IsOnlyOnce)
                    {
                        operationsList.RemoveAt(i);
                    }
                }
            }

            // For a click on an inventory item, the previously selected item is deselected, and if
            // no operation consumed it, this item becomes the selected one instead.
            if (this is InventoryObject)
            {
                if (!selectedInventoryObject.Equals(null))
                {
                    selectedInventoryObject.IsSelected = false;
                }

                if (!this.Equals(null) && !itemUsed)
                {
                    (this as InventoryObject).IsSelected = true;
                }
            }
        }

        public List<int> GetOperationsIDs()
        {
            List<int> operationIds = new List<int>();
            for (int i = 0; i < operationsList.Count; i++)
            {
                // One ID per operation, taken from each operation's action, in list order.
                operationIds.Add(operationsList[i].GameAction.ID.ID);
            }
            return operationIds;
        }

        protected internal void RemoveFinishedOperations(List<int> IDs)
        {
            // Keeps only the operations whose action ID is in IDs and removes the rest: operations
            // with IDs 3, 5 and 7 and IDs = [3, 7] leave 3 and 7. Removals are collected first so
            // the list is not changed while it is being indexed.
            List<GameplayOperation> operationsToRemove = new List<GameplayOperation>();
            for (int i = 0; i < operationsList.Count; i++)
            {
                if (!IDs.Contains(operationsList[i].GameAction.ID.ID))
                {
                    operationsToRemove.Add(operationsList[i]);
                }
            }
            while (operationsToRemove.Count > 0)
            {
                operationsList.Remove(operationsToRemove[0]);
                operationsToRemove.RemoveAt(0);
            }
        }

        public void Remove()
        {
            // Listeners are notified while the object still exists; Unity's Destroy then takes
            // effect at the end of the frame.
            OnRemoving();
            Destroy(gameObject);
        }

        public void ActivateObject()
        {
            IsActive = true;
        }

        public void DeactivateObject()
        {
            IsActive = false;
        }

        public void ShowObject()
        {
            IsVisible = true;
        }

        public void HideObject()
        {
            IsVisible = false;
        }

        private void OnRemoving()
        {
            if (Removing != null)
            {
                Removing(this);
            }
        }
    }
}
