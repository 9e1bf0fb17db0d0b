using Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsSorting;

/// <summary>
///     Defines pair of <see cref="ConcurrentAutomaticTraceVariantAscendingComparer"/> and <see cref="ConcurrentAutomaticTraceVariantDescendingComparer"/> comparers.
/// </summary>
internal readonly struct AutomaticTraceVariantComparers
{
	/// <summary>
	///     Initializes a new instance of the <see cref="AutomaticTraceVariantComparers"/> struct.
	/// </summary>
	/// <param name="variantByMetricComparer">Trace variant by metric comparer.</param>
	public AutomaticTraceVariantComparers(IConcurrentAutomaticTraceVariantByMetricComparer variantByMetricComparer)
	{
		// Both comparers wrap the same metric comparer, so ascending and descending order for one
		// metric always agree on which variants count as equal.
		Guard.ThrowIf.Argument.IsNull(variantByMetricComparer);

		AscendingComparer = new ConcurrentAutomaticTraceVariantAscendingComparer(variantByMetricComparer);
		DescendingComparer = new ConcurrentAutomaticTraceVariantDescendingComparer(variantByMetricComparer);
	}

	/// <summary>
	///     Gets ascending comparer.
	/// </summary>
	public ConcurrentAutomaticTraceVariantAscendingComparer AscendingComparer { get; }

	/// <summary>
	///     Gets descending comparer.
	/// </summary>
	public ConcurrentAutomaticTraceVariantDescendingComparer DescendingComparer { get; }
}
