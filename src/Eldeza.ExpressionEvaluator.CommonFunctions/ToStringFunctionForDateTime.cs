namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using System;
using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;

/// <summary>
///     Кастомная функция, преобразующая <see cref="NullableWrapperOfStruct{T}" /> к <see cref="string" />.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForDateTime : ICustomFunction<NullableWrapperOfStruct<DateTime>, string>
{
    /// <summary>
    ///     Имя функции.
    /// </summary>
    public string Name => "ToString";

    /// <summary>
    ///     Описание функции.
    /// </summary>
    public string Description => Strings.ToStringDescription;

    /// <inheritdoc cref="ICustomFunction.Evaluate(ExpressionEvaluationContext)" />
    public string Evaluate(ExpressionEvaluationContext evaluationContext, NullableWrapperOfStruct<DateTime> value)
    {
        // The wrapper itself is dereferenced without a null check; only its inner value may be
        // null.
        var dateTime = value.Value;

        // A missing date prints as empty text, not as an error.
        if (dateTime is null)
            return string.Empty;

        // Day.month.year with a four-digit year: 5 March 2024 prints "05.03.2024". Time of day is
        // dropped.
        return dateTime.Value.ToString("dd.MM.yyyy");
    }
}
