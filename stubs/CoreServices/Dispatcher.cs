// Stand-in for the maker's shared library (Quavavan.CoreServices): the event dispatcher.
using System;
using System.Collections.Generic;

namespace Quavavan.CoreServices
{
	public class DispatcherEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Opaque id of one broadcaster.
	/// </summary>
	public class DispatchID
	{
	}

	public interface IDispatcher
	{
		void RegisterBroadcaster<T>(DispatchID id, DispatcherEvent<T> broadcaster) where T : DispatcherEventArgs;
		void RegisterListener<T>(Listener<T> listener);
		void UnRegisterListener<T>(Listener<T> listener);
	}

	public class Listener<T>
	{
		private readonly Action<object, T> callback;

		public Listener(Action<object, T> callback)
		{
			this.callback = callback;
		}

		public void Invoke(object sender, T args)
		{
			callback(sender, args);
		}
	}

	/// <summary>
	/// Raises its args to every listener of the args type, once registered with a dispatcher.
	/// </summary>
	public class DispatcherEvent<T> where T : DispatcherEventArgs
	{
		private Dispatcher dispatcher;

		internal void Attach(Dispatcher dispatcher)
		{
			this.dispatcher = dispatcher;
		}

		public void OnEvent(object sender, T args)
		{
			if (dispatcher != null)
			{
				dispatcher.Raise(sender, args);
			}
		}
	}

	/// <summary>
	/// Listeners are kept per args type and called on the thread that raises the event.
	/// </summary>
	public class Dispatcher : IDispatcher
	{
		private readonly object sync = new object();
		private readonly Dictionary<Type, List<object>> listeners = new Dictionary<Type, List<object>>();

		public void RegisterBroadcaster<T>(DispatchID id, DispatcherEvent<T> broadcaster) where T : DispatcherEventArgs
		{
			broadcaster.Attach(this);
		}

		public void RegisterListener<T>(Listener<T> listener)
		{
			lock (sync)
			{
				List<object> list;
				if (!listeners.TryGetValue(typeof(T), out list))
				{
					list = new List<object>();
					listeners[typeof(T)] = list;
				}
				list.Add(listener);
			}
		}

		public void UnRegisterListener<T>(Listener<T> listener)
		{
			lock (sync)
			{
				List<object> list;
				if (listeners.TryGetValue(typeof(T), out list))
				{
					list.Remove(listener);
				}
			}
		}

		internal void Raise<T>(object sender, T args)
		{
			object[] snapshot;
			lock (sync)
			{
				List<object> list;
				if (!listeners.TryGetValue(typeof(T), out list))
				{
					return;
				}
				snapshot = list.ToArray();
			}
			foreach (Listener<T> listener in snapshot)
			{
				listener.Invoke(sender, args);
			}
		}
	}
}
