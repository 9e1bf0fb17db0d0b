using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IDwgViewTemplateFamilyFilter"/> facades by their family and their property values.
/// </summary>
public static class DwgViewTemplateFamilyFilterEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IDwgViewTemplateFamilyFilter x, IDwgViewTemplateFamilyFilter y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.OwningInstanceFilterId, y.OwningInstanceFilterId) &&
               Equals(x.SelectedFamilyFacadeId, y.SelectedFamilyFacadeId) &&
               Equals(x.FamilyCondition, y.FamilyCondition) &&
               Equals(x.FamilyLocation, y.FamilyLocation) &&
               Equals(x.FamilyLocationLevel, y.FamilyLocationLevel) &&
               Equals(x.AbsenceFamilyLocation, y.AbsenceFamilyLocation) &&
               Equals(x.SerialNumberInInstanceFilter, y.SerialNumberInInstanceFilter);
    }
}
