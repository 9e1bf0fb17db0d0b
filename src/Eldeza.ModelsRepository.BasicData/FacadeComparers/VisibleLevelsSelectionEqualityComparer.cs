using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Levels;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IVisibleLevelsSelection"/> facades by their family and their property values.
/// </summary>
public static class VisibleLevelsSelectionEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IVisibleLevelsSelection x, IVisibleLevelsSelection y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               (x.HiddenLevelIds == null ? y.HiddenLevelIds == null : y.HiddenLevelIds != null && x.HiddenLevelIds.SequenceEqual(y.HiddenLevelIds));
    }
}
