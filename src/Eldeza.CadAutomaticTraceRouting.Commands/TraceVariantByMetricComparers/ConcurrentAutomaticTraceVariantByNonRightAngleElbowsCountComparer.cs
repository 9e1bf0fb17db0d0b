/*
 * Ranks trace variants by the total count of non-right-angle elbow product instances, with a lower
 * count ranking first; the base class lets trace length decide ties.
 */
using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;
using Prisarix.Common.Guard;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;

[AutomaticTraceVariantByMetricComparer]
internal sealed class ConcurrentAutomaticTraceVariantByNonRightAngleElbowsCountComparer
    : ConcurrentAutomaticTraceVariantByMetricThenByTraceLengthComparerBase
{
    public override AutomaticTraceVariantMetric ComparisonMetric => AutomaticTraceVariantMetric.NonRightAngleElbowsCount;

    protected override bool MetricValueIsLess(
        AutomaticTraceVariantViewModel first, AutomaticTraceVariantViewModel second)
    {
        ThrowIf.Argument.IsNull(first);
        ThrowIf.Argument.IsNull(second);

        // Counts 1 and 3 give true; 3 and 3 give false in both orders, which sends the base to the
        // length tie-break.
        return first.NonRightAngleElbowProductsSummary.TotalProductInstancesCount <
               second.NonRightAngleElbowProductsSummary.TotalProductInstancesCount;
    }
}
