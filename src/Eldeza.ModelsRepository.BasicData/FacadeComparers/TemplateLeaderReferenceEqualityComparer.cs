using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Leaders;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ITemplateLeaderReference"/> facades by their family and their property values.
/// </summary>
public static class TemplateLeaderReferenceEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ITemplateLeaderReference x, ITemplateLeaderReference y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.TemplateLeaderId, y.TemplateLeaderId) &&
               Equals(x.ProductInstanceId, y.ProductInstanceId);
    }
}
