using System;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model
{
    /// <summary>
    /// Атрибут, который позволяет задать пользовательским значениям перечисления короткие обозначения для сериализации
    /// </summary>
    public sealed class CustomEnumValueAttribute : Attribute
    {
	    /// <summary>
	    /// Задаваемое пользовательское обозначение
	    /// </summary>
	    public string Value { get; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="value">Задаваемое пользовательское обозначение</param>
        public CustomEnumValueAttribute(string value)
        {
	        // A null code is rejected so that every member maps to a string key in the reverse
	        // lookup.
	        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Value = value;
        }

    }
}
