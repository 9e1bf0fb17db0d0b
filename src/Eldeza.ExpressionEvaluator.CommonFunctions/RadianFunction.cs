/*
 * Exposes the Radian formula function, which wraps a plain double as a Radian value through
 * ValueObjectsAccess.Radian.FromRadian.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class RadianFunction : ICustomFunction<double, Radian>, IDocumentableFunction
{
    /// <inheritdoc />
    public string Name => "Radian";

    /// <inheritdoc />
    public string Description => Resources.Strings.RadianDescription;

    /// <summary>
    /// The number is passed to FromRadian as it is, with no scaling in this method.
    /// </summary>
    public Radian Evaluate(ExpressionEvaluationContext evaluationContext, double value) =>
        ValueObjectsAccess.Radian.FromRadian(value);
}
