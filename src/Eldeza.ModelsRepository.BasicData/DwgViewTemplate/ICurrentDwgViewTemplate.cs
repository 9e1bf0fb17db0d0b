using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

/// <summary>
/// Facade for CurrentDwgViewTemplate family
/// </summary>
[PredefinedFamily("90D43144-B925-4097-AF7F-2F0812243C85",
    "CurrentDwgViewTemplate")]
[FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
[FacadeComparer(typeof(CurrentDwgViewTemplateEqualityComparer))]
public interface ICurrentDwgViewTemplate : IViewDocumentFamily, ISingleFamilyFacade
{
    #region Свойство "TemplateProductId"

    /// <summary>
    /// Идентификатор шаблона вида
    /// </summary>
    [PropertySerializedType(typeof(RepositoryObjectId))]
    [FamilyProperty(
        "TemplateProductId",
        "ViewTemplate",
        "ViewParameters",
        PropertyEditMode.Editable,
        null,
        LockState.LockDefault,
        null)]
    ProductId TemplateProductId { get; }

    #endregion
}
