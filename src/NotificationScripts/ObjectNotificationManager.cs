/*
 * Keeps one multicast NotificationDelegate for each notification name: AddObserver grows it with +
 * and RemoveObserver shrinks it with -. PostNotification looks up the name and calls the combined
 * delegate at once, on the caller's thread, in the order the observers were added. A name that
 * nobody observes is ignored.
 */
using System.Collections.Generic;

namespace NotificationScripts {
    public delegate void NotificationDelegate(Notification notification);

    public interface INotificationManager {
        void AddObserver(NotificationDelegate p_notificationDelegate, string p_notificationName);

        void RemoveObserver(NotificationDelegate p_notificationDelegate, string p_notificationName);

        void PostNotification(string p_notificationName, Notification p_notification);

        void PostNotification(string p_notificationName);
    }

    /// <summary>
    /// Keeps the observers of each notification name and calls them when it is posted.
    /// </summary>
    public class ObjectNotificationManager : INotificationManager {
        private readonly Dictionary<string, NotificationDelegate> _observers = new Dictionary<string, NotificationDelegate>();

        public void AddObserver(NotificationDelegate p_notificationDelegate, string p_notificationName) {
            NotificationDelegate observers;
            _observers.TryGetValue( p_notificationName, out observers );
            // For a new name, observers stays null, and null plus a delegate is that delegate
            // alone. Adding the same delegate twice makes it run twice for each post.
            _observers[p_notificationName] = observers + p_notificationDelegate;
        }

        public void RemoveObserver(NotificationDelegate p_notificationDelegate, string p_notificationName) {
            NotificationDelegate observers;
            if( _observers.TryGetValue( p_notificationName, out observers ) ) {
                // Minus drops the last matching entry. Removing the only observer leaves null
                // under the name, which posting treats as having no observers.
                _observers[p_notificationName] = observers - p_notificationDelegate;
            }
        }

        public void PostNotification(string p_notificationName, Notification p_notification) {
            NotificationDelegate observers;
            _observers.TryGetValue( p_notificationName, out observers );
            if( observers != null ) {
                // If one observer throws, the observers after it are not called and the exception
                // reaches the caller.
                observers( p_notification );
            }
        }

        public void PostNotification(string p_notificationName) {
            PostNotification( p_notificationName, Notification.Empty );
        }
    }
}
