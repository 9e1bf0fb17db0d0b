using System;

namespace Prisarix.Data
{
    /// <summary>
    /// Описывает поле-список дочерних записей.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DataFieldListAttribute : Attribute
    {
        /// <summary>
        /// Имя поля в базе данных; по умолчанию — имя свойства
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// Подпись (элемент словаря локализации или строка)
        /// </summary>
        public object? Text { get; set; }

        /// <summary>
        /// Категория (элемент словаря локализации или строка)
        /// </summary>
        public object? Category { get; set; }

        /// <summary>
        /// Показывать ли поле
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Тип записи-связи элементов списка
        /// </summary>
        public Type? RelationType { get; set; }

        /// <summary>
        /// Конвертер (поставщик) значений списка
        /// </summary>
        public Type? TypeConverter { get; set; }
    }
}
