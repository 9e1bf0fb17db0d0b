namespace Eldeza.ProjectExplorer.ViewModels
{
    using Eldeza.Windows.Input.TreeViewItem;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Адаптер списка, использующегося в качестве дочерней коллекции элемента дерева,
    /// к интерфейсу модификации коллекций.
    /// </summary>
    /// <typeparam name="T">Тип элемента коллекции.</typeparam>
    public sealed class FilteringTreeListBoxItemListAdapter<T> : ICollectionModifier<T>
        where T : FilteringTreeViewItemNode
    {
        /// <summary>
        /// Элемент дерева.
        /// </summary>
        private readonly FilteringTreeListBoxItem<T> _filteringTreeListBoxItem;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="FilteringTreeListBoxItemListAdapter{T}"/>.
        /// </summary>
        /// <param name="filteringTreeListBoxItem">Элемент фильтруемого дерева с панелью ListBox в качестве
        /// панели дочерних элементов.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="filteringTreeListBoxItem"/> равен <see langword="null"/>.
        /// </exception>
        public FilteringTreeListBoxItemListAdapter(FilteringTreeListBoxItem<T> filteringTreeListBoxItem)
        {
            Guard.ThrowIf.Argument.IsNull(filteringTreeListBoxItem);

            _filteringTreeListBoxItem = filteringTreeListBoxItem;
        }

        /// <summary>
        /// Количество элементов в коллекции.
        /// </summary>
        public int Count => _filteringTreeListBoxItem.Items.Count;

        /// <summary>
        /// Элемент по индексу.
        /// </summary>
        public T this[int index]
        {
            get
            {
                // The valid range is 0 to Count − 1; with an empty collection every index is
                // rejected.
                Guard.ThrowIf.Argument.OutOfRange(index, 0, Count - 1);

                return _filteringTreeListBoxItem.Items[index];
            }
        }

        /// <summary>
        /// Добавляет в конец коллекции указанный элемент.
        /// </summary>
        /// <param name="item">Элемент для добавления.</param>
        public void Add(T item)
        {
            Guard.ThrowIf.Argument.IsNull(item);

            _filteringTreeListBoxItem.AddItem(item);
        }

        /// <summary>
        /// Удаляет из коллекции указанный элемент.
        /// </summary>
        /// <param name="item">Элемент для удаления.</param>
        /// <returns>Результат удаления; <see langword="true"/> - элемент успешно удалён,
        /// <see langword="false"/> - удаляемый элемент отсутствует в коллекции.</returns>
        public bool Remove(T item)
        {
            Guard.ThrowIf.Argument.IsNull(item);

            return _filteringTreeListBoxItem.Remove(item);
        }

        /// <summary>
        /// Вставляет элемент в коллекцию по указанному индексу.
        /// </summary>
        /// <param name="index">Индекс для вставки элемента.</param>
        /// <param name="item">Вставляемый элемент.</param>
        public void Insert(int index, T item)
        {
            Guard.ThrowIf.Argument.IsNull(item);
            // Count itself is accepted, so index Count appends at the end.
            Guard.ThrowIf.Argument.OutOfRange(index, 0, _filteringTreeListBoxItem.Items.Count);

            _filteringTreeListBoxItem.Insert(index, item);
        }

        /// <summary>
        /// Удаляет элемент по указанному индексу.
        /// </summary>
        /// <param name="index">Индекс удаляемого элемента.</param>
        public void RemoveAt(int index)
        {
            _filteringTreeListBoxItem.RemoveAt(index);
        }

        /// <summary>
        /// Возвращает представление элементов коллекции, подходящих под заданный фильтр,
        /// в виде списка.
        /// </summary>
        /// <returns>Список элементов коллекции.</returns>
        public List<T> ToList()
        {
            // The result is a snapshot copy; later changes to the tree item do not affect it.
            return _filteringTreeListBoxItem.Items.ToList();
        }
    }
}
