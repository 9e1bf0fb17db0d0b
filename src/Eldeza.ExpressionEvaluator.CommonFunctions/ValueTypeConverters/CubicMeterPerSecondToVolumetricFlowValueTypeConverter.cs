/*
 * Wraps a CubicMeterPerSecond quantity into a VolumetricFlow value object through
 * VolumetricFlow.CreateOrThrow; any validation happens in that factory, and the context is unused.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class CubicMeterPerSecondToVolumetricFlowValueTypeConverter : ValueTypeConverter<CubicMeterPerSecond, VolumetricFlow>
{
    public override VolumetricFlow Convert(ExpressionEvaluationContext context, CubicMeterPerSecond cubicMeterPerSecond) =>
        VolumetricFlow.CreateOrThrow(cubicMeterPerSecond);
}
