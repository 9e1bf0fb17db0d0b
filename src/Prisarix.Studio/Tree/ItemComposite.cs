using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// Элемент дерева с дочерними элементами.
    /// </summary>
    public class ItemComposite : Item, IItemComposite
    {
        /// <summary>
        /// Дочерние элементы
        /// </summary>
        public IItemCollection<IItem> Children => this._children ??= this.CreateItemCollection();

        /// <summary>
        /// Можно ли раскрыть элемент в дереве: есть ли у него дочерние элементы
        /// </summary>
        public override bool AllowExpand => this.Children.Count > 0;

        /// <summary>
        /// Дочерние элементы заданного типа, по порядку.
        /// </summary>
        public List<T> GetChildren<T>() where T : class => this.Children.OfType<T>().ToList();

        /// <summary>
        /// Первый дочерний элемент заданного типа или null.
        /// </summary>
        public T? GetChild<T>() where T : class => this.Children.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Обновляет элемент и его дочерние элементы.
        /// </summary>
        public void Refresh() => this.OnRefresh();

        /// <summary>
        /// Обновление элемента: по умолчанию сообщает коллекции дочерних элементов об обновлении.
        /// </summary>
        protected virtual void OnRefresh() => this.Children.Refresh();

        /// <summary>
        /// Создаёт коллекцию дочерних элементов.
        /// </summary>
        protected virtual IItemCollection<IItem> CreateItemCollection() => new ItemCollection<Item>(this);

        private IItemCollection<IItem>? _children;
    }
}
