using System;

namespace Prisarix.CAE.Model.BoM.Spec
{
    /// <summary>
    /// Помечает свойство, выводимое в спецификацию.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SpecFieldAttribute : Attribute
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
