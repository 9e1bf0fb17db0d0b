namespace Eldeza.ProjectExplorer.ViewModels
{
    using System;

    /// <summary>
    /// Методы расширения, которые добавляют методы для <see cref="ICollectionModifier{T}"/>.
    /// </summary>
    public static class ICollectionModifierExtensions
    {
        /// <summary>
        /// Выполняет поиск индекса первого вхождения элемента, подходящего под заданное выражение.
        /// </summary>
        /// <typeparam name="T">Тип элемента коллекции.</typeparam>
        /// <param name="collection">Коллекция.</param>
        /// <param name="predicate">Выражение для поиска.</param>
        /// <param name="index">
        /// Индекс, с которого нужно начинать поиск элементов в коллекции.
        /// </param>
        /// <param name="count">Количество рассматриваемых элементов.</param>
        /// <returns>Искомый индекс первого подходящего под заданное выражение элемента.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="collection"/> равен <see langword="null"/>.<br/>
        /// -или-<br/>
        /// <paramref name="predicate"/> равен <see langword="null"/>.
        /// </exception>
        public static int IndexOf<T>(this ICollectionModifier<T> collection, Func<T, bool> predicate, int index, int count)
        {
            Guard.ThrowIf.Argument.IsNull(collection);
            Guard.ThrowIf.Argument.IsNull(predicate);
            Guard.ThrowIf.Argument.OutOfRange(index, 0, collection.Count);
            // count is added to index to get the upper bound of the loop, limited by the collection
            // size: with index 2 and count 2 the positions checked are 2 and 3.
            Guard.ThrowIf.Argument.OutOfRange(count, 0, collection.Count);

            for (var i = index; i < Math.Min(index + count, collection.Count); i++)
            {
                if (predicate(collection[i]))
                {
                    return i;
                }
            }

            // -1 means that no position in the checked range matched.
            return -1;
        }
    }
}
