using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ISpaceDwgViewParameters"/> facades by their family and their property values.
/// </summary>
public static class SpaceDwgViewParametersEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ISpaceDwgViewParameters x, ISpaceDwgViewParameters y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.ShowProjection, y.ShowProjection) &&
               Equals(x.CircleLevelRadius, y.CircleLevelRadius) &&
               Equals(x.LabelLevelHeight, y.LabelLevelHeight) &&
               Equals(x.LeaderArrowLength, y.LeaderArrowLength) &&
               Equals(x.LeaderExtensionLineElementLength, y.LeaderExtensionLineElementLength) &&
               Equals(x.ElementHighlightingMode, y.ElementHighlightingMode);
    }
}
