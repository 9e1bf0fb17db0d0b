using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Leaders;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ISimpleLeader"/> facades by their family and their property values.
/// </summary>
public static class SimpleLeaderEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ISimpleLeader x, ISimpleLeader y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.NumeratorText, y.NumeratorText) &&
               Equals(x.DenominatorText, y.DenominatorText) &&
               Equals(x.PrefixText, y.PrefixText) &&
               Equals(x.SuffixText, y.SuffixText) &&
               Equals(x.HasDividingLine, y.HasDividingLine);
    }
}
