using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <inheritdoc cref="ICustomFunction{T1,T2}"/>
[CustomFunction]
public sealed class ToStringFunctionForMeter : ICustomFunction<Meter, string, string>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "ToString";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.ToStringWithParameterDescription("mm, m");

    /// <summary>
    /// Вычисление
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    /// <param name="meter">Метры.</param>
    /// <param name="dimension">Формат вывода.</param>
    public string Evaluate(ExpressionEvaluationContext evaluationContext, Meter meter, string dimension)
    {
        // Only a null dimension is rejected here.
        ThrowIf.Argument.IsNull(dimension);

        // How an unknown dimension is handled is left to the helper. Unlike the ToFloat overloads,
        // no exception is raised in this method.
        return ToStringHelper.GetStringFromMeter(meter, dimension);
    }
}
