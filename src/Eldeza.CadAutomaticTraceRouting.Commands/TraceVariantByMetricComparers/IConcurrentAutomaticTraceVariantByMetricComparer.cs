using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;

/// <summary>
/// Strict less-than ordering of route variants by one metric.
/// </summary>
internal interface IConcurrentAutomaticTraceVariantByMetricComparer
{
    AutomaticTraceVariantMetric ComparisonMetric { get; }

    bool MetricValueIsLess(AutomaticTraceVariantViewModel first, AutomaticTraceVariantViewModel second);
}
