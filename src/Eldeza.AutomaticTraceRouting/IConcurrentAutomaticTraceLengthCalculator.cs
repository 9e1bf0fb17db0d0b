using Eldeza.AutomaticTraceRouting.DataDefinition;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting;

/// <summary>
/// Measures an automatic trace route.
/// </summary>
public interface IConcurrentAutomaticTraceLengthCalculator
{
    /// <summary>
    /// Returns the route's length: its straight elements' lengths and its joint elements' lengths.
    /// </summary>
    Distance CalculateLength(AutomaticTraceRoute traceRoute);
}
