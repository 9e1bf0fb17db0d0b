using System;

namespace Prisarix.Data.DbTableItem
{
    /// <summary>
    /// Описывает столбец строки таблицы записи: имя столбца и подпись.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ColumnInfoAttribute : Attribute
    {
        /// <summary>
        /// Имя столбца
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// Подпись столбца (элемент словаря локализации)
        /// </summary>
        public object? Text { get; set; }
    }
}
