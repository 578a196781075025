// Stand-in for ModestTree's LinqExtensions (ModestTree, shipped with Zenject), written for this project's callers.
using System;
using System.Collections.Generic;

namespace ModestTree
{
    public static class LinqExtensions
    {
        /// <summary>
        /// Calls the action on each item in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }
    }
}
