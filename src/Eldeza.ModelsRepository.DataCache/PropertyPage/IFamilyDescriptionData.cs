using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.PropertyPage;

/// <summary>
///     Данные страницы свойств семейства
/// </summary>
public interface IFamilyDescriptionData
{
    /// <summary>
    ///     ID семейства владельца этих свойств
    /// </summary>
    IReadOnlyList<FamilyId> OwnerFamilyIds { get; }

    /// <summary>
    ///     ID фасада семейства, которому принадлежат эти свойства
    /// </summary>
    FamilyFacadeId FacadeId { get; }

    /// <summary>
    ///     Список описаний всех свойств этой страницы свойств
    /// </summary>
    IReadOnlyList<IPropertyDescriptionData> Properties { get; }

    /// <summary>
    ///     Получает описание, указанного свойства с определенным типом данных
    /// </summary>
    /// <param name="fieldId"> ID свойства </param>
    IPropertyDescriptionData GetPropertyDescription(DataValueFieldId fieldId);

    /// <summary>
    ///     Пытается получить описание, указанного свойства с определенным типом данных
    /// </summary>
    /// <param name="fieldId"> ID свойства </param>
    /// <param name="descriptionData"> если найдено, содержит описание свойства </param>
    /// <returns> находится ли свойство </returns>
    bool TryGetPropertyDescription(DataValueFieldId fieldId,
                                   [MaybeNullWhen(false)] out IPropertyDescriptionData descriptionData);
}
