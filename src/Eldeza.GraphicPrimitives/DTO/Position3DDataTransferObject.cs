using JetBrains.Annotations;

namespace Eldeza.GraphicPrimitives.DTO;

/// <summary>
/// A point or a direction in 3D, sent between the plug-in and the IFC helper.
/// </summary>
[PublicAPI]
[Serializable]
public readonly record struct Position3DDataTransferObject(double X, double Y, double Z);
