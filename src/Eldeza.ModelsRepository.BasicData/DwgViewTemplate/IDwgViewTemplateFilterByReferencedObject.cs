using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;

namespace Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

/// <summary>
/// Объект фильтрации по ссылаемому объекту, содержащий идентификатор параметра при применении фильтра. 
/// </summary>
[PredefinedFamily("205A8DFC-44C2-4061-8D24-AF6EF5C403E0", "DwgViewTemplateFilterByReferencedObject")]
[FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
[FacadeComparer(typeof(DwgViewTemplateFilterByReferencedObjectEqualityComparer))]
public interface IDwgViewTemplateFilterByReferencedObject : IDwgViewTemplateFilteringFamily, IMultipleFamilyFacade
{
    #region Свойство "FilterByPropertyId"

    /// <summary>
    /// Идентификатор параметра множества фильтрации по параметру множества
    /// </summary>
    [PropertySerializedType(typeof(InstanceId))]
    [FamilyProperty(
        "PropertyFilterId",
        "FilterByPropertyId",
        "DwgViewTemplateFilterByReferencedObject",
        PropertyEditMode.Editable,
        null,
        LockState.LockDefault,
        null)]
    FamilyId FilterByPropertyId { get; }

    #endregion
}
