/*
 * Exposes the ToFloat formula function for Length. It converts the length's meter value to a
 * double in the unit named by dimension, through ValueObjectsToDoubleHelper.TryEvaluate.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToFloatFunctionForLength :
    ICustomFunction<Length, string, double>, IDocumentableFunction
{
    public string Name => "ToFloat";

    public string Description => Resources.Strings.ToFloatWithParameterDescription("mm, m");

    /// <inheritdoc />
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Length length, string dimension)
    {
        // Length is null-checked here, unlike the Distance and Meter overloads of ToFloat.
        ThrowIf.Argument.IsNull(length, nameof(length));
        ThrowIf.Argument.IsNull(dimension, nameof(dimension));
        if (ValueObjectsToDoubleHelper.TryEvaluate(length.Meter, dimension, out double value))
            return value;

        // Any dimension the helper rejects ends evaluation with an ArgumentException that names
        // the type and the text given.
        throw new ArgumentException($"Incorrect dimension for {typeof(Length)} - {dimension}");
    }
}
