using System;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Описывает свойство объекта для окна свойств: подпись, категорию, описание и редактор.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PropertyAttribute : Attribute
    {
        /// <summary>
        /// Подпись (элемент словаря локализации или строка)
        /// </summary>
        public object? Text { get; set; }

        /// <summary>
        /// Категория (элемент словаря локализации или строка)
        /// </summary>
        public object? Category { get; set; }

        /// <summary>
        /// Описание свойства
        /// </summary>
        public object? Description { get; set; }

        /// <summary>
        /// Только для чтения
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Показывать ли пункт сброса значения
        /// </summary>
        public bool HasResetMenuItem { get; set; }

        /// <summary>
        /// Редактор свойства
        /// </summary>
        public Type? EditorType { get; set; }

        /// <summary>
        /// Конвертер значения
        /// </summary>
        public Type? TypeConverter { get; set; }
    }
}
