using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IBoundingBoxSpaceFilter"/> facades by their family and their property values.
/// </summary>
public static class BoundingBoxSpaceFilterEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IBoundingBoxSpaceFilter x, IBoundingBoxSpaceFilter y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.BoundingBox, y.BoundingBox) &&
               Equals(x.Transformation, y.Transformation);
    }
}
