/*
 * Ranks trace variants by the total count of right-angle elbow product instances, with fewer
 * ranking first; the base class orders equal counts by trace length.
 */
using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;
using Prisarix.Common.Guard;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;

[AutomaticTraceVariantByMetricComparer]
internal sealed class ConcurrentAutomaticTraceVariantByRightAngleElbowsCountComparer
    : ConcurrentAutomaticTraceVariantByMetricThenByTraceLengthComparerBase
{
    public override AutomaticTraceVariantMetric ComparisonMetric => AutomaticTraceVariantMetric.RightAngleElbowsCount;

    protected override bool MetricValueIsLess(
        AutomaticTraceVariantViewModel first, AutomaticTraceVariantViewModel second)
    {
        ThrowIf.Argument.IsNull(first);
        ThrowIf.Argument.IsNull(second);

        // Totals 0 and 2 give true; any two equal totals give false in both orders.
        return first.RightAngleElbowProductsSummary.TotalProductInstancesCount <
               second.RightAngleElbowProductsSummary.TotalProductInstancesCount;
    }
}
