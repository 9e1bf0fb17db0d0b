/*
 * Base for comparers that order trace variants by one metric and then by trace length. Subclasses
 * supply only a strict less-than on their metric. The explicit interface method combines it with
 * the length tie-break.
 */
using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;

internal abstract class ConcurrentAutomaticTraceVariantByMetricThenByTraceLengthComparerBase
    : IConcurrentAutomaticTraceVariantByMetricComparer
{
    public abstract AutomaticTraceVariantMetric ComparisonMetric { get; }

    protected abstract bool MetricValueIsLess(AutomaticTraceVariantViewModel first,
        AutomaticTraceVariantViewModel second);

    bool IConcurrentAutomaticTraceVariantByMetricComparer.MetricValueIsLess(
        AutomaticTraceVariantViewModel first, AutomaticTraceVariantViewModel second)
    {
        ThrowIf.Argument.IsNull(first);
        ThrowIf.Argument.IsNull(second);

        // Equal metrics are detected by calling the subclass comparison both ways. For example, 3
        // crosses against 5 returns true at once, while 4 against 4 falls through to the lengths.
        if (!MetricValueIsEqual(first, second))
        {
            return MetricValueIsLess(first, second);
        }

        // Tie-break: with equal metrics and lengths of 10 and 12, the shorter variant ranks first;
        // LessThan is given Distance.Epsilon.
        return first.TraceLength.LessThan(second.TraceLength, Distance.Epsilon);
    }

    private bool MetricValueIsEqual(AutomaticTraceVariantViewModel first,
        AutomaticTraceVariantViewModel second)
    {
        // Equality is derived rather than supplied, so subclasses need only a consistent strict
        // less-than.
        return !MetricValueIsLess(first, second) && !MetricValueIsLess(second, first);
    }
}
