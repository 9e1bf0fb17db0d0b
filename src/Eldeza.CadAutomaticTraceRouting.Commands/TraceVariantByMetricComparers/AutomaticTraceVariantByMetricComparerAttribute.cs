/*
 * Marker attribute: the registrator turns each class carrying it into a singleton comparer
 * registration.
 */
namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
internal sealed class AutomaticTraceVariantByMetricComparerAttribute : Attribute
{
}
