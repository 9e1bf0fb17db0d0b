using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry;

/// <summary>
/// The length and direction of a <see cref="SpaceVector"/> that Eldeza.ServerUtils's trace calculators ask of it (the fitting's
/// offsets); no file of the first commit holds them.
/// </summary>
public static partial class SpaceVectorExtensions
{
  /// <summary>
  /// The vector's length.
  /// </summary>
  public static Distance Length(this in SpaceVector spaceVector) =>
    Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(spaceVector.ToVector3().Length()));

  /// <summary>
  /// The vector's unit direction; a zero vector has none and throws.
  /// </summary>
  public static Vector3 Normalize(this in SpaceVector spaceVector) => spaceVector.Normalize(ZeroVectorStrategy.Throw);
}
