using System;
using System.Collections.Generic;

namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// Элемент дерева.
    /// </summary>
    public interface IItem
    {
        /// <summary>
        /// Имя элемента
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Отображаемый текст элемента
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Родитель элемента или null
        /// </summary>
        object? Parent { get; }

        /// <summary>
        /// Изображения элемента в дереве
        /// </summary>
        IEnumerable<Enum> Images { get; }
    }
}
