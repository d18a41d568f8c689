/*
 * Adds a ForEach to ObservableCollection that runs an action on each element in enumeration order
 * and does nothing when the collection is null.
 */
using System;

namespace System.Collections.ObjectModel
{
    public static class CollectionExtensions
    {
        public static void ForEach<T>(this ObservableCollection<T> collection, Action<T> action)
        {
            if (collection == null)
            {
                return;
            }

            foreach (var item in collection)
            {
                action(item);
            }
        }
    }
}
