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
        /// Создаёт элемент без дочерних элементов.
        /// </summary>
        public ItemComposite()
        {
            this.Children = new ItemCollection(this);
        }

        /// <summary>
        /// Дочерние элементы
        /// </summary>
        public ItemCollection Children { get; }

        /// <summary>
        /// Дочерние элементы заданного типа, по порядку.
        /// </summary>
        public List<T> GetChildren<T>() where T : class => this.Children.OfType<T>().ToList();

        /// <summary>
        /// Первый дочерний элемент заданного типа или null.
        /// </summary>
        public T? GetChild<T>() where T : class => this.Children.OfType<T>().FirstOrDefault();
    }
}
