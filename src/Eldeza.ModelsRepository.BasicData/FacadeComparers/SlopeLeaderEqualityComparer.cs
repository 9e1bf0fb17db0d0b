using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Leaders;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ISlopeLeader"/> facades by their family and their property values.
/// </summary>
public static class SlopeLeaderEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ISlopeLeader x, ISlopeLeader y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.Text, y.Text);
    }
}
