using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Constructions;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IConstructionBinding"/> facades by their family and their property values.
/// </summary>
public static class ConstructionBindingEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IConstructionBinding x, IConstructionBinding y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.ConstructionId, y.ConstructionId);
    }
}
