using System.Collections.Generic;

namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// Дочерние элементы элемента дерева.
    /// </summary>
    /// <typeparam name="T">Тип элементов</typeparam>
    public interface IItemCollection<out T> : IReadOnlyList<T> where T : IItem
    {
        /// <summary>
        /// Добавляет элемент в конец.
        /// </summary>
        void Add(Item item);

        /// <summary>
        /// Вставляет элемент в позицию.
        /// </summary>
        void Insert(int index, Item item);

        /// <summary>
        /// Удаляет элемент; возвращает, был ли он в коллекции.
        /// </summary>
        bool Remove(Item item);

        /// <summary>
        /// Удаляет все элементы.
        /// </summary>
        void Clear();

        /// <summary>
        /// Сообщает, что элементы коллекции обновлены целиком.
        /// </summary>
        void Refresh();
    }
}
