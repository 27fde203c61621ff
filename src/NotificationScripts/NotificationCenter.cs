/*
 * Exposes one lazily created ObjectNotificationManager through the Instance property, typed as
 * INotificationManager. The private constructor keeps NotificationCenter itself from being created
 * elsewhere. Its explicit interface members forward each call unchanged to the static instance.
 */
using System.Collections;

namespace NotificationScripts {
    public class NotificationCenter : INotificationManager {
        private static ObjectNotificationManager _instance;

        private readonly Hashtable _hashtable;

        /// <summary>
        /// Prevents a default instance of the <see cref="NotificationCenter"/> class from being created.
        /// </summary>
        private NotificationCenter() {
        }

        #region Члены INotificationManager

        void INotificationManager.AddObserver(NotificationDelegate p_notificationDelegate, string p_notificationName) {
            _instance.AddObserver( p_notificationDelegate, p_notificationName );
        }

        void INotificationManager.RemoveObserver(NotificationDelegate p_notificationDelegate, string p_notificationName) {
            _instance.RemoveObserver( p_notificationDelegate, p_notificationName );
        }

        void INotificationManager.PostNotification(string p_notificationName, Notification p_notification) {
            _instance.PostNotification( p_notificationName, p_notification );
        }

        void INotificationManager.PostNotification(string p_notificationName) {
            _instance.PostNotification( p_notificationName );
        }

        #endregion

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static INotificationManager Instance {
            // The first read creates the manager and stores it in the static field; later reads
            // return that same object, so all callers share one manager.
            get { return _instance ?? (_instance = new ObjectNotificationManager()); }
        }
    }
}
