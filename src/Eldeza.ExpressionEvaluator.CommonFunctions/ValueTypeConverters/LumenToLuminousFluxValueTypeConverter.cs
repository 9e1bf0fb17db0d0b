/*
 * Wraps a Lumen quantity into a LuminousFlux value object via LuminousFlux.CreateOrThrow, leaving
 * any validation to that factory; the context is unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Lighting;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class LumenToLuminousFluxValueTypeConverter : ValueTypeConverter<Lumen, LuminousFlux>
{
    public override LuminousFlux Convert(ExpressionEvaluationContext context, Lumen lumen) =>
        LuminousFlux.CreateOrThrow( lumen );
}
