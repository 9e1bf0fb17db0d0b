using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ParametricModeling.DataDefinition;

/// <summary>
/// What is extracted from a restored parametric graphic: its connection points by name and its
/// surface area.
/// </summary>
public sealed class ParametricGraphicProperties
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ParametricGraphicProperties"/> class.
    /// </summary>
    public ParametricGraphicProperties(
        IReadOnlyDictionary<string, ConnectionPointInfo> connectionPoints,
        Area surfaceArea)
    {
        Guard.ThrowIf.Argument.IsNull(connectionPoints);
        Guard.ThrowIf.Argument.IsNull(surfaceArea);

        ConnectionPoints = connectionPoints;
        SurfaceArea = surfaceArea;
    }

    /// <summary>
    /// Gets the connection points, keyed by their names.
    /// </summary>
    public IReadOnlyDictionary<string, ConnectionPointInfo> ConnectionPoints { get; }

    /// <summary>
    /// Gets the surface area.
    /// </summary>
    public Area SurfaceArea { get; }
}
