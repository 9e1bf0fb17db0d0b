using Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;
using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsSorting;

/// <summary>
///     Represents a descending sorting comparer for <see cref="AutomaticTraceVariantViewModel"/>.
/// </summary>
internal sealed class ConcurrentAutomaticTraceVariantDescendingComparer : ConcurrentAutomaticTraceVariantComparerBase
{
	/// <summary>
	///     Initializes a new instance of the <see cref="ConcurrentAutomaticTraceVariantDescendingComparer"/> class.
	/// </summary>
	/// <param name="variantByMetricComparer">Trace variant by metric comparer.</param>
	public ConcurrentAutomaticTraceVariantDescendingComparer(IConcurrentAutomaticTraceVariantByMetricComparer variantByMetricComparer)
		: base(variantByMetricComparer)
	{
		Guard.ThrowIf.Argument.IsNull(variantByMetricComparer);
	}

	/// <inheritdoc cref="ConcurrentAutomaticTraceVariantComparerBase.CompareVariants" />
	protected override int CompareVariants(AutomaticTraceVariantViewModel first, AutomaticTraceVariantViewModel second)
	{
		Guard.ThrowIf.Argument.IsNull(first);
		Guard.ThrowIf.Argument.IsNull(second);

		// This is the ascending rule mirrored, so a variant with value 5 comes before one with
		// value 3; ties still return 0.
		if (VariantByMetricComparer.MetricValueIsLess(first, second))
		{
			return 1;
		}

		if (VariantByMetricComparer.MetricValueIsLess(second, first))
		{
			return -1;
		}

		return 0;
	}
}
