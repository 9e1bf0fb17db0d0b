using System;
using Prisarix.Studio;

namespace Prisarix.Data
{
    /// <summary>
    /// Описывает поле-ссылку на родительскую запись другого типа данных.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DataFieldParentAttribute : Attribute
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
        /// Показывать ли пункт сброса значения
        /// </summary>
        public bool HasResetMenuItem { get; set; }

        /// <summary>
        /// Показывать ли поле
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Изображение родителя служит главным изображением записи
        /// </summary>
        public bool MainImage { get; set; }

        /// <summary>
        /// Приложения, в которых доступен элемент
        /// </summary>
        public ApplicationTypeEnum[]? Application { get; set; }
    }
}
