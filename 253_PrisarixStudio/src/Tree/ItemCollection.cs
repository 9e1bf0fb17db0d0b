using System.Collections.ObjectModel;

namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// Дочерние элементы дерева: добавленный элемент получает владельца коллекции родителем,
    /// удалённый теряет родителя.
    /// </summary>
    public sealed class ItemCollection : Collection<Item>
    {
        /// <summary>
        /// Создаёт коллекцию дочерних элементов владельца.
        /// </summary>
        public ItemCollection(object owner)
        {
            System.ArgumentNullException.ThrowIfNull(owner);
            this._owner = owner;
        }

        /// <inheritdoc />
        protected override void InsertItem(int index, Item item)
        {
            System.ArgumentNullException.ThrowIfNull(item);
            item.Parent = this._owner;
            base.InsertItem(index, item);
        }

        /// <inheritdoc />
        protected override void SetItem(int index, Item item)
        {
            System.ArgumentNullException.ThrowIfNull(item);
            this[index].Parent = null;
            item.Parent = this._owner;
            base.SetItem(index, item);
        }

        /// <inheritdoc />
        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }

        /// <inheritdoc />
        protected override void ClearItems()
        {
            foreach (Item item in this)
            {
                item.Parent = null;
            }
            base.ClearItems();
        }

        /// <summary>
        /// Владелец коллекции
        /// </summary>
        private readonly object _owner;
    }
}
