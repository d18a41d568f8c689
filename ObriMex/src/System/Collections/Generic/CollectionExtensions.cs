/*
 * Extension methods that run an action on every element of a sequence, one overload also passing
 * each element's zero-based position; a null sequence is skipped without throwing.
 */
using System;
using System.Collections.Generic;

namespace System.Collections.Generic
{
    public static class CollectionExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> collection, Action<T> action)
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

        public static void ForEach<T>(this IEnumerable<T> collection, Action<T, int> action)
        {
            if (collection == null)
            {
                return;
            }

            var index = 0;

            foreach (var item in collection)
            {
                // index++ passes the current value and then advances it, so the first element gets
                // 0, the second 1, and so on.
                action(item, index++);
            }
        }
    }
}
