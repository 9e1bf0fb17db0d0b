/*
 * Localizes any enum value to text through a new ConcurrentLocalizedEnumConverter on each call; it
 * is public and generic, and carries no ValueTypeConverter attribute.
 */
using System;
using Eldeza.Localization;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

public sealed class EnumToStringValueTypeConverter<T> : ValueTypeConverter<T, string> where T : struct, Enum
{
    public override string Convert(ExpressionEvaluationContext context, T from) =>
        new ConcurrentLocalizedEnumConverter<T>().Convert(from);
}
