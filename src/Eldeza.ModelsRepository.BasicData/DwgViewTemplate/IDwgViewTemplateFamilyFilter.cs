using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;

namespace Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

/// <summary>
/// Фильтр состоит из 5 параметров:
/// 1. SelectedFamilyFacadeId - свойство, ссылка типа FamilyFacadeId, показывает, к какому семейству применяется фильтр
/// 2. FamilyCondition - свойство, перечисление типа FilterByFamilyCondition, указывает, как нужно учитывать семейство в фильтре
/// 3. FamilyLocation - свойство, перечисление типа FamilyLocation, указывает, где локализуется нужное семейство (в текущем документе, в корне, выше по дереву)
/// 4. FamilyLocationLevel - свойство, число, которое указывает, из какого документа брать нужное семейство
/// 5. AbsenceFamilyLocation - свойство, перечисление типа AbsenceFamilyLocation, указывает, как нужно отображать отсутствующие семейства:
///   a. Определённо отображать их в каждом виде (показывать все объекты, которые не определяются предусловием)
///   b. Не отображать их в каждом виде (не показывать все объекты, которые не определяются предусловием);
///   if levelUp > 0:
///      c. Отображать в случае, если они находятся в цепочке документов выше по дереву, чем определённый документ
///      d. Отображать в случае, если они находятся в цепочке документов ниже по дереву, чем определённый документ
/// </summary>
[PredefinedFamily("DE4D9948-2215-4310-9481-6C3901F1784C",
    "DwgViewTemplateFamilyFilter")]
[FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
[FacadeComparer(typeof(DwgViewTemplateFamilyFilterEqualityComparer))]
public interface IDwgViewTemplateFamilyFilter : IDwgViewTemplateFilteringFamily, IMultipleFamilyFacade
{
    #region Свойство 'OwningInstanceFilterId'

    /// <summary>
    /// Идентификатор владельца фильтра
    /// </summary>
    [FamilyProperty("OwningInstanceFilterId",
        "FilterByInstanceId",
        "DwgViewTemplateFamilyFilter",
        PropertyEditMode.Editable,
        null,
        LockState.LockDefault,
        null)]
    InstanceId OwningInstanceFilterId { get; }

    #endregion // Свойство 'OwningInstanceFilterId'

    #region Свойство "SelectedFamilyFacadeId"

    /// <summary>
    /// Идентификатор семейства, к которому применяется фильтр
    /// </summary>
    [FamilyProperty("SelectedFamilyFacadeId",
        "SelectedFamilyId",
        "DwgViewTemplateFamilyFilter",
        PropertyEditMode.Editable,
        null,
        LockState.LockDefault,
        null)]
    FamilyFacadeId SelectedFamilyFacadeId { get; }

    #endregion

    #region Свойство "FamilyCondition"

    /// <summary>
    /// Указывает логику взаимодействия фильтра с семейством:
    ///  Только объекты, в которых нет семейства.
    ///  Только объекты, в которых есть семейство.
    ///  И объекты, в которых есть семейство, и объекты, в которых нет семейства.
    /// </summary>
    [FamilyProperty("FamilyCondition",
        "ImposedCondition",
        "DwgViewTemplateFamilyFilter",
        PropertyEditMode.Editable,
        null,
        LockState.LockDefault,
        null)]
    FilterByFamilyCondition FamilyCondition { get; }

    #endregion

    #region Свойство "FamilyLocation"

    /// <summary>
    /// Указывает, где фактически находится семейство, к которому применяется фильтр, а именно:
    /// - в текущем документе;
    /// - в родном документе;
    /// - выше или ниже по иерархии
    /// </summary>
    [FamilyProperty("FamilyLocation",
        "FamilyLocation",
        "DwgViewTemplateFamilyFilter",
        PropertyEditMode.Editable,
        null,
        LockState.LockDefault,
        null)]
    FamilyLocation FamilyLocation { get; }

    #endregion

    #region Свойство "FamilyLocationLevel"

    /// <summary>
    /// При FamilyLocation in ReferencedDocument применяем фильтр к m-ному документу выше в иерархии (значение 1 соответствует ReferencedDocument)
    /// При FamilyLocation in OwnedDocument применяем фильтр к n-ному документу ниже в иерархии (значение 0 соответствует самому OwnedDocument)
    /// </summary>
    [FamilyProperty("FamilyLocationLevel",
        "FamilyLocationLevel",
        "DwgViewTemplateFamilyFilter",
        PropertyEditMode.Editable,
        null,
        LockState.LockDefault,
        null)]
    uint FamilyLocationLevel { get; }

    #endregion

    #region Свойство "AbsenceFamilyLocation"

    /// <summary>
    /// Указывает, как обрабатывать случай, когда при фильтрации не удалось найти семейство:
    /// - показать все объекты, к которым применялся фильтр;
    /// - не показывать все объекты, к которым применялся фильтр;
    /// - определённо показать объекты, в которых не найдено семейство выше по дереву у родного документа;
    /// - определённо показать объекты, в которых не найдено семейство ниже по дереву у родного документа;
    /// - определённо не показывать объекты, в которых не найдено семейство выше по дереву у родного документа;
    /// - определённо не показывать объекты, в которых не найдено семейство ниже по дереву у родного документа.
    /// </summary>
    [FamilyProperty("AbsenceFamilyLocation",
        "AbsenceFamilyLocation",
        "DwgViewTemplateFamilyFilter",
        PropertyEditMode.Editable,
        null,
        LockState.LockDefault,
        null)]
    AbsenceFamilyLocation AbsenceFamilyLocation { get; }

    #endregion

    #region Свойство 'SerialNumberInInstanceFilter'

    /// <summary>
    /// Порядковый номер фильтра в фильтрах экземпляра
    /// </summary>
    [FamilyProperty("SerialNumberInInstanceFilter",
        "SerialNumber",
        "DwgViewTemplateFamilyFilter",
        PropertyEditMode.Editable,
        null,
        LockState.LockDefault,
        null)]
    int SerialNumberInInstanceFilter { get; }

    #endregion // Свойство 'SerialNumberInInstanceFilter'
}
