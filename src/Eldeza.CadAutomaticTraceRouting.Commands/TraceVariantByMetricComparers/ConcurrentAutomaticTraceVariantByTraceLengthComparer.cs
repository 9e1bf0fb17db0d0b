/*
 * Gives the variant selection window its trace-length ordering, found through ComparisonMetric;
 * MetricValueIsLess answers strict less-than only, so equal lengths give false in both argument
 * orders.
 */
using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;

/// <summary>
/// Ranks variants by trace length; shorter sort first, lengths closer than Distance.Epsilon tie.
/// </summary>
[AutomaticTraceVariantByMetricComparer]
internal sealed class ConcurrentAutomaticTraceVariantByTraceLengthComparer : IConcurrentAutomaticTraceVariantByMetricComparer
{
    public AutomaticTraceVariantMetric ComparisonMetric => AutomaticTraceVariantMetric.TraceLength;

    public bool MetricValueIsLess(AutomaticTraceVariantViewModel first, AutomaticTraceVariantViewModel second)
    {
        // Both variants are checked before either length is read, so a null fails here as an
        // argument error.
        ThrowIf.Argument.IsNull(first);
        ThrowIf.Argument.IsNull(second);
        return first.TraceLength.LessThan(second.TraceLength, Distance.Epsilon);
    }
}
