using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;

/// <summary>
/// Репрезентует значения полей свойств пустых семейств 
/// </summary>
internal sealed class EmptyFamilyPropertyValues : IFamilyPropertyValuesProvider
{
    /// <summary>
    /// Получает словарь провайдеров значений всех семейств
    /// </summary>
    public IEnumerable<KeyValuePair<FamilyFacadeId, IPropertyValuesProvider>> PropertyValues =>
        Enumerable.Empty<KeyValuePair<FamilyFacadeId, IPropertyValuesProvider>>();


    /// <summary>
    /// Пытается получить значения свойств семейства 
    /// </summary>
    /// <param name="facadeId">
    /// Идентификатор семейства, которое нужно получить
    /// </param>
    /// <param name="valuesProvider" >
    /// Возвращаемые значения провайдера значений свойств семейства 
    /// </param>
    /// <returns>
    /// Возвращает '<c>true</c>', если провайдер семейства с запрашиваемым идентификатором существует,
    /// или <c>false</c> если это не так.
    /// </returns>
    public bool TryGetValues(FamilyFacadeId facadeId, [MaybeNullWhen(false)] out IPropertyValuesProvider valuesProvider)
    {
        // Every family id fails, matching the always empty PropertyValues sequence, so enumeration
        // and lookup never disagree.
        valuesProvider = null;
        return false;
    }


    /// <summary>
    /// Пытается получить значение свойства в иерархии семейств 
    /// </summary>
    /// <param name="familyFieldId">
    /// Идентификатор поля свойства заполняющего семейства
    /// </param>
    /// <param name="value" >
    /// Возвращаемое значение запрашиваемого свойством
    /// </param>
    /// <returns>
    /// Возвращает '<c>true</c> , если свойство семейства было найдено, или '<c>false</c> ', если оно не найдено
    /// </returns>
    public bool TryGetValue(FamilyFieldIdInHierarchy familyFieldId, [MaybeNullWhen(false)] out object? value)
    {
        // The result flag must be checked rather than the value, because the value type is object?
        // and null can be a real property value when true is returned.
        value = null;
        return false;
    }
}
