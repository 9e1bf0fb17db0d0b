using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.GraphicPrimitives.DTO;

/// <summary>
/// A rectangle in plan: its minimum and maximum corners.
/// </summary>
[PublicAPI]
[Serializable]
public readonly record struct Boundary(Meter MinX, Meter MinY, Meter MaxX, Meter MaxY);
