using System.Collections;
using Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;
using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsSorting;

/// <summary>
///     Represents a base sorting comparer for <see cref="AutomaticTraceVariantViewModel"/>.
/// </summary>
internal abstract class ConcurrentAutomaticTraceVariantComparerBase : IComparer
{
	protected readonly IConcurrentAutomaticTraceVariantByMetricComparer VariantByMetricComparer;

	/// <summary>
	///     Initializes a new instance of the <see cref="ConcurrentAutomaticTraceVariantComparerBase"/> class.
	/// </summary>
	/// <param name="variantByMetricComparer">Trace variant by metric comparer.</param>
	protected ConcurrentAutomaticTraceVariantComparerBase(IConcurrentAutomaticTraceVariantByMetricComparer variantByMetricComparer)
	{
		Guard.ThrowIf.Argument.IsNull(variantByMetricComparer);

		VariantByMetricComparer = variantByMetricComparer;
	}

	/// <inheritdoc cref="IComparer.Compare" />
	public int Compare(object? x, object? y)
	{
		// Anything that is not an AutomaticTraceVariantViewModel, as well as null, becomes null
		// here, so such items are ordered as nulls.
		var first = x as AutomaticTraceVariantViewModel;
		var second = y as AutomaticTraceVariantViewModel;

		// Also catches both sides being null, so two nulls or two non-variants compare equal and
		// CompareVariants is never called with null.
		if (ReferenceEquals(first, second))
		{
			return 0;
		}

		if (first is null)
		{
			// Nulls always sort before variants, and the descending comparer does not reverse
			// this.
			return -1;
		}

		if (second is null)
		{
			return 1;
		}

		return CompareVariants(first, second);
	}

	/// <summary>
	///     Compares automatic trace variants.
	/// </summary>
	/// <param name="first">First variant.</param>
	/// <param name="second">Second variant.</param>
	/// <returns>
	///     Negative value if first &lt; second;
	///     Zero if first &#61; second;
	///     Positive value if first &gt; second.
	/// </returns>
	protected abstract int CompareVariants(AutomaticTraceVariantViewModel first, AutomaticTraceVariantViewModel second);
}
