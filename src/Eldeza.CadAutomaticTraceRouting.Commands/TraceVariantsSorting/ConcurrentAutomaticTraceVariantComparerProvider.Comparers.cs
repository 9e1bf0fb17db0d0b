using System;
using System.Collections;
using Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsSorting;

internal partial class ConcurrentAutomaticTraceVariantComparerProvider
{
	/// <summary>
	///     The pair registered for the metric gives the comparer of the order; a metric with no
	///     registered comparer throws.
	/// </summary>
	public IComparer GetComparer(AutomaticTraceVariantMetric metric, SortingOrder sortingOrder)
	{
		var comparers = _comparersByMetric[metric];
		return sortingOrder switch
		{
			SortingOrder.ByAscending => comparers.AscendingComparer,
			SortingOrder.ByDescending => comparers.DescendingComparer,
			_ => throw new ArgumentOutOfRangeException(nameof(sortingOrder), sortingOrder, null)
		};
	}
}
