using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Constructions;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IConstructionLevelHeightDisplay"/> facades by their family and their property values.
/// </summary>
public static class ConstructionLevelHeightDisplayEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IConstructionLevelHeightDisplay x, IConstructionLevelHeightDisplay y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.HeightFromLevel, y.HeightFromLevel);
    }
}
