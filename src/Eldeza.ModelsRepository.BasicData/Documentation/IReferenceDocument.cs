using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Подсемейство 'Справочный лист' семейства 'Документация' 
/// </summary>
[PredefinedFamily("4D415F68-F933-467C-A367-94E812ABBF8D", "ReferenceDocument")]
[FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
[FacadeComparer(typeof(ReferenceDocumentEqualityComparer))]
public interface IReferenceDocument : IDocumentationSetView, ISingleFamilyFacade
{
    #region Свойство 'Title'

    /// <summary>
    /// Свойство 'Title'
    /// </summary>
    [FamilyProperty("Title",
        "ReferenceDocumentTitle",
        "ReferenceDocument",
        PropertyEditMode.Editable,
        null,
        LockState.AlwaysLock,
        null)]
    string Title { get; }

    #endregion // Свойство 'Title'

    #region Свойство 'Designation'

    /// <summary>
    /// Обозначение
    /// </summary>
    [FamilyProperty("Designation",
        "Designation",
        "ReferenceDocument",
        PropertyEditMode.Editable,
        null,
        LockState.AlwaysLock,
        null)]
    string Designation { get; }
    #endregion // Свойство 'Designation'

    #region Свойство 'Note'

    /// <summary>
    /// Примечание
    /// </summary>
    [FamilyProperty("Note",
        "Note",
        "ReferenceDocument",
        PropertyEditMode.Editable,
        null,
        LockState.AlwaysLock,
        null)]
    string Note { get; }

    #endregion // Свойство 'Note'

    #region Свойство 'Link'

    /// <summary>
    /// Ссылка на документ
    /// </summary>
    [FamilyProperty("Link",
        "Link",
        "ReferenceDocument",
        PropertyEditMode.Editable,
        null,
        LockState.AlwaysLock,
        null)]
    UrlString Link { get; }

    #endregion //Свойство 'Link'
}
