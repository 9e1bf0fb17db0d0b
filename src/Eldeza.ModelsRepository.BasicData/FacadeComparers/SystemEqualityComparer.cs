using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ISystem"/> facades by their family and their property values.
/// </summary>
public static class SystemEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ISystem x, ISystem y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.Name, y.Name) &&
               Equals(x.HighlightColor, y.HighlightColor);
    }
}
