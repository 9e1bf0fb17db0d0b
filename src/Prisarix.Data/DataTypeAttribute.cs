using System;
using Prisarix.Studio;

namespace Prisarix.Data
{
    /// <summary>
    /// Описывает тип данных базы: имя таблицы, подпись, категорию и приложения, которым он доступен.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class DataTypeAttribute : Attribute
    {
        /// <summary>
        /// Имя типа (таблицы) в базе данных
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
        /// Показывать ли тип в дереве базы
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Приложения, в которых доступен элемент
        /// </summary>
        public ApplicationTypeEnum[]? Application { get; set; }

        /// <summary>
        /// Приложения, в которых элемент недоступен
        /// </summary>
        public ApplicationTypeEnum[]? ExceptApplication { get; set; }

        /// <summary>
        /// Тип предварительного фильтра записей (IDataTypePreFilter)
        /// </summary>
        public Type? PreFilter { get; set; }
    }
}
