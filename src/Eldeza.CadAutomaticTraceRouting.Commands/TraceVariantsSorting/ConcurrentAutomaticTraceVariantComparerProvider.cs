using System.Collections;
using System.Collections.Generic;
using Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsSorting;

/// <summary>
///     Implements provider of <see cref="IComparer"/>.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal partial class ConcurrentAutomaticTraceVariantComparerProvider
	: IConcurrentAutomaticTraceVariantComparerProvider
{
	private readonly ConstantDictionary<AutomaticTraceVariantMetric, AutomaticTraceVariantComparers> _comparersByMetric;

	/// <summary>
	///     Initializes a new instance of the <see cref="ConcurrentAutomaticTraceVariantComparerProvider" /> class.
	/// </summary>
	/// <param name="comparers">Collection of trace variants by metric comparers.</param>
	public ConcurrentAutomaticTraceVariantComparerProvider(IReadOnlyList<IConcurrentAutomaticTraceVariantByMetricComparer> comparers)
	{
		Guard.ThrowIf.Argument.IsNull(comparers);

		// Each metric gets one ascending/descending pair; two comparers that report the same
		// ComparisonMetric are passed to ToConstantDictionary under one key.
		_comparersByMetric = comparers.ToConstantDictionary(comparer => comparer.ComparisonMetric, comparer => new AutomaticTraceVariantComparers(comparer));
	}
}
