using System;

namespace Prisarix.Studio.Reflection
{
    /// <summary>
    /// Описывает тип условного графического обозначения (УГО): подпись и версию формата.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class UgoTypeAttribute : Attribute
    {
        /// <summary>
        /// Подпись типа (элемент словаря локализации)
        /// </summary>
        public object? Text { get; set; }

        /// <summary>
        /// Версия формата
        /// </summary>
        public int Version { get; set; }
    }
}
