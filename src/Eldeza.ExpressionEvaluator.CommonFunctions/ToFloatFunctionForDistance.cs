/*
 * Exposes the ToFloat formula function for Distance. It converts the distance's meter value to a
 * double in the unit named by dimension, through ValueObjectsToDoubleHelper.TryEvaluate.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToFloatFunctionForDistance :
    ICustomFunction<Distance, string, double>, IDocumentableFunction
{
    public string Name => "ToFloat";

    public string Description => Resources.Strings.ToFloatWithParameterDescription("mm, m");

    /// <inheritdoc />
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Distance distance, string dimension)
    {
        ThrowIf.Argument.IsNull(dimension, nameof(dimension));
        if (ValueObjectsToDoubleHelper.TryEvaluate(distance.Meter, dimension, out double value))
            return value;

        // Any dimension the helper rejects ends evaluation with an ArgumentException that names
        // the type and the text given.
        throw new ArgumentException($"Incorrect dimension for {typeof(Distance)} - {dimension}");
    }
}
