using System;
using System.Collections.ObjectModel;

namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// Дочерние элементы элемента дерева: добавленный элемент получает владельца коллекции
    /// родителем, удалённый теряет родителя. Изменения сообщаются событием <see cref="Changed"/>
    /// через переопределяемые обработчики.
    /// </summary>
    /// <typeparam name="T">Тип элементов</typeparam>
    public class ItemCollection<T> : Collection<T>, IItemCollection<T> where T : Item
    {
        /// <summary>
        /// Создаёт коллекцию дочерних элементов владельца.
        /// </summary>
        public ItemCollection(object owner)
        {
            Guard.ThrowIf.Argument.IsNull(owner, nameof(owner));
            this._owner = owner;
        }

        /// <summary>
        /// Состав коллекции изменился
        /// </summary>
        public event EventHandler? Changed;

        /// <inheritdoc />
        public void Add(Item item) => base.Add(Cast(item));

        /// <inheritdoc />
        public void Insert(int index, Item item) => base.Insert(index, Cast(item));

        /// <inheritdoc />
        public bool Remove(Item item) => item is T typed && base.Remove(typed);

        /// <inheritdoc />
        public void Refresh() => this.OnChildrenRefresh();

        /// <summary>
        /// Вызывается после добавления элемента в конец.
        /// </summary>
        protected virtual void OnChildAdded(T item) => this.Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Вызывается после вставки элемента в позицию.
        /// </summary>
        protected virtual void OnChildInsert(int index, T item) => this.Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Вызывается перед удалением элемента.
        /// </summary>
        protected virtual void OnChildBeforeRemove(T item) => this.Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Вызывается при обновлении коллекции целиком.
        /// </summary>
        protected virtual void OnChildrenRefresh() => this.Changed?.Invoke(this, EventArgs.Empty);

        /// <inheritdoc />
        protected override void InsertItem(int index, T item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            bool append = index == this.Count;
            item.Parent = this._owner;
            base.InsertItem(index, item);
            if (append)
            {
                this.OnChildAdded(item);
            }
            else
            {
                this.OnChildInsert(index, item);
            }
        }

        /// <inheritdoc />
        protected override void SetItem(int index, T item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            this.OnChildBeforeRemove(this[index]);
            this[index].Parent = null;
            item.Parent = this._owner;
            base.SetItem(index, item);
            this.OnChildInsert(index, item);
        }

        /// <inheritdoc />
        protected override void RemoveItem(int index)
        {
            T item = this[index];
            this.OnChildBeforeRemove(item);
            item.Parent = null;
            base.RemoveItem(index);
        }

        /// <inheritdoc />
        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                this.OnChildBeforeRemove(item);
                item.Parent = null;
            }
            base.ClearItems();
        }

        private static T Cast(Item item) =>
            item as T ?? throw new ArgumentException($"Элемент типа {item?.GetType().Name} не может входить в эту коллекцию.", nameof(item));

        private readonly object _owner;
    }
}
