using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.FamiliesExplorer.Interfaces;

/// <summary>
/// Снимок данных фасадов семейств проекта.
/// </summary>
public interface IActualFamilyFacadesData
{
    /// <summary>
    /// Данные всех фасадов семейств.
    /// </summary>
    IEnumerable<IFamilyFacadeData> Values { get; }

    /// <summary>
    /// Находит данные фасада семейства по его идентификатору.
    /// </summary>
    bool TryGetFacadeData(FamilyFacadeId facadeId, [MaybeNullWhen(returnValue: false)] out IFamilyFacadeData facadeData);

    /// <summary>
    /// Находит данные свойства фасада семейства по идентификаторам фасада и поля.
    /// </summary>
    bool TryGetPropertyData(FamilyFacadeId facadeId, DataValueFieldId fieldId, [MaybeNullWhen(returnValue: false)] out IPropertyData propertyData);
}
