namespace NotificationScripts {
    /// <summary>
    /// Neither field changes after construction.
    /// </summary>
    public class Notification {
        private readonly object _sender;

        private object _data;

        /// <summary>
        /// Creates a new notification.
        /// </summary>
        /// <param name="p_sender">The sender.</param>
        public Notification(object p_sender, object data) {
            _data = data;
            _sender = p_sender;
        }

        /// <summary>
        /// Creates a new notification.
        /// </summary>
        /// <param name="p_sender">The sender.</param>
        public Notification(object p_sender) {
            // With this constructor, Data stays null.
            _sender = p_sender;
        }

        /// <summary>
        ///  Gets the sender.
        /// </summary>
        /// <value>The sender.</value>
        public object Sender {
            get { return _sender; }
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>The data.</value>
        public object Data {
            get { return _data; }
        }

        /// <summary>
        /// Gets the empty notification.
        /// </summary>
        /// <value>The empty.</value>
        public static Notification Empty {
            // Returns a new object on each call, so comparing references with Empty never matches.
            get { return new Notification( null, null ); }
        }
    }
}
