using System.Linq;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.VentilationData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ITaggedCrossSectionAreas"/> facades by their family and their property values.
/// </summary>
public static class TaggedCrossSectionAreasEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ITaggedCrossSectionAreas x, ITaggedCrossSectionAreas y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               x.TaggedCrossSectionAreas.SequenceEqual(y.TaggedCrossSectionAreas);
    }
}
