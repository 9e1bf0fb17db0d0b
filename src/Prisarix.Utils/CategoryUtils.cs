using System;
using System.Collections.Generic;

namespace Prisarix.Utils
{
    /// <summary>
    /// Изменение полей, от которых зависит путь записи в дереве базы.
    /// </summary>
    public static class CategoryUtils
    {
        /// <summary>
        /// Присваивает полю новое значение с уведомлением владельца о смене пути. Равное значение
        /// пропускается, если не задано <paramref name="force"/>; отменённое владельцем изменение не выполняется.
        /// </summary>
        public static void SetCategoryChangedValue<T>(ref T field, T value, CategoryUtilsProviderBase owner, bool force)
        {
            Guard.ThrowIf.Argument.IsNull(owner, nameof(owner));
            if (!force && EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            if (!owner.RaiseCategoryChanging())
            {
                return;
            }
            field = value;
            owner.RaiseCategoryChanged();
        }
    }
}
