using System;

namespace Prisarix.Data.UI
{
    /// <summary>
    /// Кнопка у поля в окне свойств: значок, подпись и обработчик нажатия.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = true)]
    public sealed class PropPageButtonAttribute : Attribute
    {
        /// <summary>
        /// Значок кнопки (элемент перечисления изображений)
        /// </summary>
        public object? Icon { get; set; }

        /// <summary>
        /// Подпись кнопки
        /// </summary>
        public object? Text { get; set; }

        /// <summary>
        /// Тип обработчика нажатия
        /// </summary>
        public Type? HandlerType { get; set; }
    }
}
