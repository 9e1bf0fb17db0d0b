using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Constructions;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IVisibleConstructionsSelection"/> facades by their family and their property values.
/// </summary>
public static class VisibleConstructionsSelectionEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IVisibleConstructionsSelection x, IVisibleConstructionsSelection y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               (x.HiddenConstructionIds == null ? y.HiddenConstructionIds == null : y.HiddenConstructionIds != null && x.HiddenConstructionIds.SequenceEqual(y.HiddenConstructionIds));
    }
}
