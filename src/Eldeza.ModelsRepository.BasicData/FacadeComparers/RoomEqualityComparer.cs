using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IRoom"/> facades by their family and their property values.
/// </summary>
public static class RoomEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IRoom x, IRoom y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.Number, y.Number) &&
               Equals(x.Name, y.Name) &&
               Equals(x.Height, y.Height) &&
               x.ReferencePoints.SequenceEqual(y.ReferencePoints);
    }
}
