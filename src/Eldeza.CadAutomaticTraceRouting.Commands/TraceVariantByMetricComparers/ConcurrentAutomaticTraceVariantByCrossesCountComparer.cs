/*
 * Ranks trace variants by the total count of cross product instances, with a lower count ranking
 * first; the base class breaks ties by trace length.
 */
using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;
using Prisarix.Common.Guard;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;

[AutomaticTraceVariantByMetricComparer]
internal sealed class ConcurrentAutomaticTraceVariantByCrossesCountComparer
    : ConcurrentAutomaticTraceVariantByMetricThenByTraceLengthComparerBase
{
    public override AutomaticTraceVariantMetric ComparisonMetric => AutomaticTraceVariantMetric.CrossesCount;

    protected override bool MetricValueIsLess(
        AutomaticTraceVariantViewModel first, AutomaticTraceVariantViewModel second)
    {
        ThrowIf.Argument.IsNull(first);
        ThrowIf.Argument.IsNull(second);

        // Strict less-than: counts 2 and 5 give true, while 5 and 2 or 4 and 4 give false.
        return first.CrossProductsSummary.TotalProductInstancesCount <
               second.CrossProductsSummary.TotalProductInstancesCount;
    }
}
