using Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;
using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsSorting;

/// <summary>
///     Represents an ascending sorting comparer for <see cref="AutomaticTraceVariantViewModel"/>.
/// </summary>
internal sealed class ConcurrentAutomaticTraceVariantAscendingComparer : ConcurrentAutomaticTraceVariantComparerBase
{
	/// <summary>
	///     Initializes a new instance of the <see cref="ConcurrentAutomaticTraceVariantAscendingComparer"/> class.
	/// </summary>
	/// <param name="variantByMetricComparer">Trace variant by metric comparer.</param>
	public ConcurrentAutomaticTraceVariantAscendingComparer(IConcurrentAutomaticTraceVariantByMetricComparer variantByMetricComparer)
		: base(variantByMetricComparer)
	{
		Guard.ThrowIf.Argument.IsNull(variantByMetricComparer);
	}

	/// <inheritdoc cref="ConcurrentAutomaticTraceVariantComparerBase.CompareVariants" />
	protected override int CompareVariants(AutomaticTraceVariantViewModel first, AutomaticTraceVariantViewModel second)
	{
		Guard.ThrowIf.Argument.IsNull(first);
		Guard.ThrowIf.Argument.IsNull(second);

		// The metric comparer answers only "is less", so a tie is found by asking in both
		// directions; when neither variant is less, the result is 0.
		if (VariantByMetricComparer.MetricValueIsLess(first, second))
		{
			// A smaller metric value sorts first, so a variant with value 3 comes before one with
			// value 5.
			return -1;
		}

		if (VariantByMetricComparer.MetricValueIsLess(second, first))
		{
			return 1;
		}

		return 0;
	}
}
