using System;

namespace Eldeza.Utils
{
    /// <summary>
    /// An enum value together with the attribute its field carries.
    /// </summary>
    public readonly record struct AttributedEnumValue<TEnum, TAttribute>(TEnum Value, TAttribute Attribute)
        where TEnum : struct, Enum
        where TAttribute : Attribute;
}
