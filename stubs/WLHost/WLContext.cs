// Stand-in for the host's WLContext library: the per-request item store that the host fills
// before it runs a module's flows. Own code, written from what the module calls.
using System;
using System.Collections.Generic;

namespace WLContext
{
    /// <summary>
    /// The request's items by type. A class with a parameterless constructor is created on first
    /// use and held, so every flow of one request shares it; an interface resolves to what the host
    /// registered.
    /// </summary>
    public static class WLHttpContext
    {
        private static readonly Dictionary<Type, object> items = new Dictionary<Type, object>();

        public static T GetOrResolveItem<T>(bool resolve = true)
        {
            object item;
            if (!items.TryGetValue(typeof(T), out item) && !typeof(T).IsAbstract && typeof(T).GetConstructor(Type.EmptyTypes) != null)
            {
                item = Activator.CreateInstance(typeof(T));
                items[typeof(T)] = item;
            }
            return (T)item;
        }

        public static void SetItem<T>(T item)
        {
            items[typeof(T)] = item;
        }

        public static void AddItem<T>(T item)
        {
            SetItem(item);
        }

        /// <summary>Called by the host between requests.</summary>
        public static void Clear()
        {
            items.Clear();
        }
    }
}
