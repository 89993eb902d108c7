/*
 * Holds one process-wide dispatcher and two helpers that attach to it when they are constructed.
 * EventDispatchManager creates the dispatcher lazily, using double-checked locking.
 * AutoBroadcaster registers itself under a new DispatchID as soon as it is built. AutoListener
 * wraps a callback in a Listener and registers that, and it stays attached until Unregister is
 * called.
 */
using Quavavan.CoreServices;

namespace Suitcase
{
    public sealed class EventDispatchManager
    {
        private static object syncRoot = new object();
        /// <summary>
        /// Marked volatile so a thread that reads it outside the lock sees a fully constructed
        /// instance once the inner check has assigned it.
        /// </summary>
        private static volatile EventDispatchManager _instance;
        private Quavavan.CoreServices.Dispatcher dispatcher;
        public static EventDispatchManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new EventDispatchManager();
                        }
                    }
                }

                return _instance;
            }
        }
        public Quavavan.CoreServices.IDispatcher Dispatcher
        {
            get
            {
                return dispatcher;
            }
        }
        private EventDispatchManager()
        {
            dispatcher = new Quavavan.CoreServices.Dispatcher();
        }

    }
    public class AutoBroadcaster<T> : DispatcherEvent<T> where T : DispatcherEventArgs
    {
        private DispatchID id = new DispatchID();
        public AutoBroadcaster()
        {
            EventDispatchManager.Instance.Dispatcher.RegisterBroadcaster(id, this);
        }
    }
    public class AutoListener<T>
    {
        public delegate void Callback(object sender, T eventArgs);
        /// <summary>
        /// Kept so that Unregister passes the dispatcher the same Listener object that was
        /// registered.
        /// </summary>
        private Listener<T> listener = null;
        public AutoListener(AutoListener<T>.Callback callback)
        {
            this.listener = new Listener<T>(callback.Invoke);
            EventDispatchManager.Instance.Dispatcher.RegisterListener(this.listener);
        }
        public void Unregister()
        {
            EventDispatchManager.Instance.Dispatcher.UnRegisterListener(listener);
        }
    }
}
