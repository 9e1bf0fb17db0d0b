using System.Collections;
using Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsSorting;

/// <summary>
/// Gives the comparer that sorts the variant list by a metric in a direction.
/// </summary>
internal interface IConcurrentAutomaticTraceVariantComparerProvider
{
    IComparer GetComparer(AutomaticTraceVariantMetric metric, SortingOrder sortingOrder);
}
