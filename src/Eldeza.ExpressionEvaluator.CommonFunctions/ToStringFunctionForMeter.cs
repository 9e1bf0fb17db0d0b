namespace Eldeza.ExpressionEvaluator.CommonFunctions;

using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;

/// <summary>
/// Кастомная функция, преобразующая <see cref="Meter"/> к <see cref="string"/>.
/// </summary>
[CustomFunction]
public sealed class ToStringFunctionForMeter : ICustomFunction<Meter, string, string>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name => "ToString";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description => Strings.ToStringWithParameterDescription("mm, m");

    /// <inheritdoc cref="ICustomFunction.Evaluate(ExpressionEvaluationContext)"/>
    public string Evaluate(ExpressionEvaluationContext evaluationContext, Meter meter, string dimension)
    {
        // Unit validation and formatting happen in GetStringFromMeter, so an unknown unit fails
        // there, not here.
        Guard.ThrowIf.Argument.IsNull(dimension, nameof(dimension));
        // Keep Position2D formatting on this same helper so metres print identically everywhere.
        return ToStringHelper.GetStringFromMeter(meter, dimension);
    }
}
