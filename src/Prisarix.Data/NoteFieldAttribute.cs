using System;

namespace Prisarix.Data
{
    /// <summary>
    /// Помечает поле, значение которого выводится в примечание к записи.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NoteFieldAttribute : Attribute
    {
        /// <summary>
        /// Подпись (элемент словаря локализации или строка)
        /// </summary>
        public object? Text { get; set; }
    }
}
