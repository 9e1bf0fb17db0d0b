using Eldeza.ModelsRepository.DataProvider;
namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
///     Represents a description of a trace instance, including its identifier and geometry.
/// </summary>
public sealed record TraceInstanceDescription(ProductInstanceId Id, TraceGeometry Geometry)
{
    /// <summary>
    ///     Determines whether the trace instance is a nested trace.
    /// </summary>
    /// <returns>
    ///     <c>true</c> if the trace instance context identifier is not empty; otherwise, <c>false</c>.
    /// </returns>
    public bool NestedTrace => !Id.ContextId.IsEmpty();
}
