using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IDwgViewTemplatePropertyFilter"/> facades by their family and their property values.
/// </summary>
public static class DwgViewTemplatePropertyFilterEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IDwgViewTemplatePropertyFilter x, IDwgViewTemplatePropertyFilter y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.OwningFamilyFilterId, y.OwningFamilyFilterId) &&
               Equals(x.PropertyId, y.PropertyId) &&
               Equals(x.Expression, y.Expression) &&
               (x.PropertyFilterConditions == null ? y.PropertyFilterConditions == null : y.PropertyFilterConditions != null && x.PropertyFilterConditions.SequenceEqual(y.PropertyFilterConditions));
    }
}
