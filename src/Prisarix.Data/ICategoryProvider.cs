using System;
using System.ComponentModel;

namespace Prisarix.Data
{
    /// <summary>
    /// Объект с категорией, изменение которой можно отменить.
    /// </summary>
    public interface ICategoryProvider
    {
        /// <summary>
        /// Категория объекта
        /// </summary>
        string Category { get; set; }

        /// <summary>
        /// Категория вот-вот изменится; подписчик может отменить изменение
        /// </summary>
        event CancelEventHandler? CategoryChanging;

        /// <summary>
        /// Категория изменилась
        /// </summary>
        event EventHandler? CategoryChanged;
    }
}
