using System;
using System.Collections.Generic;
using System.Reflection;

namespace Eldeza.Utils
{
    public static class EnumUtils
    {
        /// <summary>
        /// Every value of the enum, in declaration order, with the attribute of type TAttribute on
        /// its field. Throws when a field lacks the attribute.
        /// </summary>
        public static IReadOnlyList<AttributedEnumValue<TEnum, TAttribute>> GetValuesWithAttributeOrThrow<TEnum, TAttribute>()
            where TEnum : struct, Enum
            where TAttribute : Attribute
        {
            var fields = typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static);
            var values = new AttributedEnumValue<TEnum, TAttribute>[fields.Length];

            for (var i = 0; i < fields.Length; i++)
            {
                var attribute = fields[i].GetCustomAttribute<TAttribute>();
                Guard.ThrowIf.Variable.IsNull(attribute, fields[i].Name);

                values[i] = new AttributedEnumValue<TEnum, TAttribute>((TEnum)fields[i].GetValue(null)!, attribute);
            }

            return values;
        }
    }
}
