// Stands in for ListUtilities of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Xceed.Wpf.Toolkit.Core.Utilities
{
    /// <summary>
    /// Finds the item type of list and collection property types.
    /// </summary>
    public static class ListUtilities
    {
        /// <summary>
        /// The T of the IList&lt;T&gt; the type implements, or null.
        /// </summary>
        public static Type? GetListItemType(Type listType) =>
            listType.GetInterfaces()
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>))
                ?.GetGenericArguments()[0];

        /// <summary>
        /// The T of the ICollection&lt;T&gt; the type is or implements, or null.
        /// </summary>
        public static Type? GetCollectionItemType(Type collectionType)
        {
            var collection = collectionType.IsGenericType && collectionType.GetGenericTypeDefinition() == typeof(ICollection<>)
                ? collectionType
                : collectionType.GetInterfaces()
                    .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>));
            return collection?.GetGenericArguments()[0];
        }
    }
}
