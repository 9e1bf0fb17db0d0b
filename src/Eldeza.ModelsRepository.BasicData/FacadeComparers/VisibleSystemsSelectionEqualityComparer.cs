using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IVisibleSystemsSelection"/> facades by their family and their property values.
/// </summary>
public static class VisibleSystemsSelectionEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IVisibleSystemsSelection x, IVisibleSystemsSelection y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               x.HiddenSystemIds.SequenceEqual(y.HiddenSystemIds);
    }
}
