/*
 * Maps each member of an enum to its zero-based position in the order GetEnumValues returns, which
 * is sorted by underlying value rather than declaration order.
 */
using System;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using static Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    internal static class EnumValuesOrderProvider
    {
        public static ConstantDictionary<TEnum, int> GetOrder<TEnum>()
            where TEnum : Enum
        {
            Array enums = typeof(TEnum).GetEnumValues();
            // The capacity is the member count, because each member adds one entry.
            ConstantDictionary<TEnum, int>.Builder builder = ConstantDictionary.CreateBuilder<TEnum, int>(enums.Length);
            int order = 0;
            foreach (object e in enums)
            {
                builder.Add((TEnum)e, order);
                order++;
            }

            return builder.MoveToConstant();
        }
    }
}
