using JetBrains.Annotations;

namespace Eldeza.GraphicPrimitives.DTO;

/// <summary>
/// A placement: the origin and the X, Y and Z axes of a local coordinate system.
/// </summary>
[PublicAPI]
[Serializable]
public readonly record struct TransformationDataTransferObject(
    Position3DDataTransferObject Position,
    Position3DDataTransferObject XAxis,
    Position3DDataTransferObject YAxis,
    Position3DDataTransferObject ZAxis)
{
    /// <summary>
    /// The world coordinate system: origin 0,0,0 with the unit X, Y and Z axes.
    /// </summary>
    public static TransformationDataTransferObject Identity { get; } = new(
        new Position3DDataTransferObject(0, 0, 0),
        new Position3DDataTransferObject(1, 0, 0),
        new Position3DDataTransferObject(0, 1, 0),
        new Position3DDataTransferObject(0, 0, 1));
}
