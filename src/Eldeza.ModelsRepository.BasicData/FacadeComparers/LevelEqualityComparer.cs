using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Levels;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ILevel"/> facades by their family and their property values.
/// </summary>
public static class LevelEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ILevel x, ILevel y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.Label, y.Label) &&
               Equals(x.LevelName, y.LevelName);
    }
}
