using System;
using Prisarix.Studio;

namespace Prisarix.Data
{
    /// <summary>
    /// Описывает простое поле записи базы данных (число, строка, перечисление).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DataFieldPrimitiveAttribute : Attribute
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
        /// Описание поля
        /// </summary>
        public object? Description { get; set; }

        /// <summary>
        /// Значение поля по умолчанию
        /// </summary>
        public object? DefaultValue { get; set; }

        /// <summary>
        /// Конвертер значений поля
        /// </summary>
        public Type? TypeConverter { get; set; }

        /// <summary>
        /// Редактор поля
        /// </summary>
        public Type? EditorType { get; set; }

        /// <summary>
        /// Поле зависит от других полей
        /// </summary>
        public bool Dependent { get; set; }

        /// <summary>
        /// Показывать ли пункт сброса значения
        /// </summary>
        public bool HasResetMenuItem { get; set; }

        /// <summary>
        /// Главное поле записи (показывается как её имя)
        /// </summary>
        public bool Main { get; set; }

        /// <summary>
        /// Наибольшая длина строки; 0 — без ограничения
        /// </summary>
        public int MaxLength { get; set; }

        /// <summary>
        /// Только для чтения
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Показывать ли поле
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Разрешён ли фильтр по полю
        /// </summary>
        public bool AllowFilter { get; set; }

        /// <summary>
        /// САПР, для которой поле имеет смысл; null — для любой
        /// </summary>
        public CadPlatform CadPlatform { get => this._cadPlatform ?? default; set => this._cadPlatform = value; }

        /// <summary>
        /// Задана ли САПР поля
        /// </summary>
        public bool HasCadPlatform => this._cadPlatform.HasValue;

        private CadPlatform? _cadPlatform;

        /// <summary>
        /// Приложения, в которых доступен элемент
        /// </summary>
        public ApplicationTypeEnum[]? Application { get; set; }
    }
}
