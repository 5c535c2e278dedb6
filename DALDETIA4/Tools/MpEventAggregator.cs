using System;
using System.Collections.Generic;

namespace DALDETIA4.Tools
{
    /// <summary>
    /// Process-wide message bus: handlers subscribe to a message type and receive every message of
    /// that type published afterwards, on the publishing thread, until their subscription is
    /// disposed.
    /// </summary>
    public static class MpEventAggregator
    {
        #region Fields

        private static readonly object s_lock = new object();
        private static readonly List<KeyValuePair<Type, Delegate>> s_handlers = new List<KeyValuePair<Type, Delegate>>();

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Subscribes a handler to the messages of type T.
        /// </summary>
        /// <returns>Disposing it ends the subscription.</returns>
        public static IDisposable Subscribe<T>(Action<T> handler)
        {
            var entry = new KeyValuePair<Type, Delegate>(typeof(T), handler);
            lock (s_lock)
            {
                s_handlers.Add(entry);
            }
            return new Subscription(entry);
        }

        /// <summary>
        /// Hands the message to every handler subscribed to its type (T), in subscription order.
        /// </summary>
        public static void Publish<T>(T message)
        {
            List<Action<T>> handlers = new List<Action<T>>();
            lock (s_lock)
            {
                foreach (KeyValuePair<Type, Delegate> entry in s_handlers)
                {
                    if (entry.Key == typeof(T))
                    {
                        handlers.Add((Action<T>)entry.Value);
                    }
                }
            }
            foreach (Action<T> handler in handlers)
            {
                handler(message);
            }
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Removes its handler when disposed.
        /// </summary>
        private sealed class Subscription : IDisposable
        {
            private readonly KeyValuePair<Type, Delegate> m_entry;

            public Subscription(KeyValuePair<Type, Delegate> entry)
            {
                m_entry = entry;
            }

            public void Dispose()
            {
                lock (s_lock)
                {
                    s_handlers.Remove(m_entry);
                }
            }
        }

        #endregion
    }
}
