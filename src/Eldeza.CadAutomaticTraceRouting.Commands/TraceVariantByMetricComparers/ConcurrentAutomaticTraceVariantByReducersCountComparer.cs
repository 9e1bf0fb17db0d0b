/*
 * Ranks trace variants by the total count of reducer product instances, with fewer ranking first;
 * the base class settles equal counts by trace length.
 */
using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;
using Prisarix.Common.Guard;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;

[AutomaticTraceVariantByMetricComparer]
internal sealed class ConcurrentAutomaticTraceVariantByReducersCountComparer
    : ConcurrentAutomaticTraceVariantByMetricThenByTraceLengthComparerBase
{
    public override AutomaticTraceVariantMetric ComparisonMetric => AutomaticTraceVariantMetric.ReducersCount;

    protected override bool MetricValueIsLess(
        AutomaticTraceVariantViewModel first, AutomaticTraceVariantViewModel second)
    {
        ThrowIf.Argument.IsNull(first);
        ThrowIf.Argument.IsNull(second);

        // Strict less-than over the summary totals, so equal totals count as a tie.
        return first.ReducerProductsSummary.TotalProductInstancesCount <
               second.ReducerProductsSummary.TotalProductInstancesCount;
    }
}
