using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WpfUtil.Collections
{
    public static class CollectionExtensions
    {
        /// <summary>Converts each item and adds it to the target collection, in order.</summary>
        public static void AddToObservableCollection<TSource, TTarget>(this IEnumerable<TSource> source,
            ObservableCollection<TTarget> target, Func<TSource, TTarget> convert)
        {
            foreach (TSource item in source)
                target.Add(convert(item));
        }
    }
}
