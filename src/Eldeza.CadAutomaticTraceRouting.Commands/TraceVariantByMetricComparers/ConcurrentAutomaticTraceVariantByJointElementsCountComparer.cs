/*
 * Ranks trace variants by joint element count, with fewer ranking first; when the counts are
 * equal, the base class falls back to trace length.
 */
using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;
using Prisarix.Common.Guard;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;

[AutomaticTraceVariantByMetricComparer]
internal sealed class ConcurrentAutomaticTraceVariantByJointElementsCountComparer
    : ConcurrentAutomaticTraceVariantByMetricThenByTraceLengthComparerBase
{
    public override AutomaticTraceVariantMetric ComparisonMetric => AutomaticTraceVariantMetric.JointElementsCount;

    protected override bool MetricValueIsLess(AutomaticTraceVariantViewModel first, AutomaticTraceVariantViewModel second)
    {
        ThrowIf.Argument.IsNull(first);
        ThrowIf.Argument.IsNull(second);

        // Strict comparison, so equal counts yield false in both orders, which the base reads as a
        // tie.
        return first.JointElementsCount < second.JointElementsCount;
    }
}
