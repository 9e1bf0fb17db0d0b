namespace Eldeza.ProjectExplorer.ViewModels
{
    using System.Collections.Generic;

    /// <summary>
    /// A list the explorer's view models bring in line with a new list of items: read by index and
    /// changed by adding, inserting and removing items.
    /// </summary>
    /// <typeparam name="T">Type of the collection's items.</typeparam>
    public interface ICollectionModifier<T>
    {
        /// <summary>
        /// Number of items in the collection.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Item at the given index.
        /// </summary>
        T this[int index] { get; }

        /// <summary>
        /// Adds the item at the end of the collection.
        /// </summary>
        void Add(T item);

        /// <summary>
        /// Removes the item; <see langword="false"/> when the collection does not hold it.
        /// </summary>
        bool Remove(T item);

        /// <summary>
        /// Inserts the item at the given index.
        /// </summary>
        void Insert(int index, T item);

        /// <summary>
        /// Removes the item at the given index.
        /// </summary>
        void RemoveAt(int index);

        /// <summary>
        /// A copy of the collection's items as a list.
        /// </summary>
        List<T> ToList();
    }
}
