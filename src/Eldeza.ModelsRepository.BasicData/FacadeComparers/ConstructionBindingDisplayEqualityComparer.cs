using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Constructions;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IConstructionBindingDisplay"/> facades by their family and their property values.
/// </summary>
public static class ConstructionBindingDisplayEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IConstructionBindingDisplay x, IConstructionBindingDisplay y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.Name, y.Name) &&
               Equals(x.ConstructionId, y.ConstructionId) &&
               Equals(x.Path, y.Path) &&
               Equals(x.Source, y.Source);
    }
}
