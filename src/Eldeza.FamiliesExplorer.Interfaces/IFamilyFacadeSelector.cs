using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.FamiliesExplorer.Interfaces;

/// <summary>
/// Даёт пользователю выбрать фасад семейства.
/// </summary>
public interface IFamilyFacadeSelector
{
    /// <summary>
    /// Показывает окно выбора семейства.
    /// </summary>
    /// <param name="familyFacadeData">Данные выбранного фасада семейства.</param>
    /// <returns>Истина, если пользователь выбрал семейство.</returns>
    bool TrySelect([MaybeNullWhen(false)] out IFamilyFacadeData familyFacadeData);
}
