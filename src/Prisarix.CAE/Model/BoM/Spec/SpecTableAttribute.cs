using System;

namespace Prisarix.CAE.Model.BoM.Spec
{
    /// <summary>
    /// Описывает раздел спецификации, в который попадает объект.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SpecTableAttribute : Attribute
    {
        /// <summary>
        /// Подпись (элемент словаря локализации или строка)
        /// </summary>
        public object? Text { get; set; }

        /// <summary>
        /// Категория (элемент словаря локализации или строка)
        /// </summary>
        public object? Category { get; set; }
    }
}
