/*
 * Exposes the ToFloat formula function for Meter. It passes the Meter value straight to
 * ValueObjectsToDoubleHelper.TryEvaluate with the dimension text.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToFloatFunctionForMeter :
    ICustomFunction<Meter, string, double>, IDocumentableFunction
{
    public string Name => "ToFloat";

    public string Description => Resources.Strings.ToFloatWithParameterDescription("mm, m");

    /// <inheritdoc />
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Meter meter, string dimension)
    {
        ThrowIf.Argument.IsNull(dimension, nameof(dimension));
        if (ValueObjectsToDoubleHelper.TryEvaluate(meter, dimension, out double value))
            return value;

        // Any dimension the helper rejects ends evaluation with an ArgumentException that names
        // the type and the text given.
        throw new ArgumentException($"Incorrect dimension for {typeof(Meter)} - {dimension}");
    }
}
