using System;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Перечень допустимых значений перечисления и их подписей: пары «значение, подпись».
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Enum | AttributeTargets.Field)]
    public sealed class EnumAttribute : Attribute
    {
        /// <summary>
        /// Создаёт атрибут.
        /// </summary>
        public EnumAttribute(params object[] values)
        {
            this.Values = values;
        }

        /// <summary>
        /// Значения и подписи попарно
        /// </summary>
        public object[] Values { get; }
    }
}
