/*
 * Declares the system facade, a single family with a name and a highlight color.
 */
using Eldeza.CommonValueObjects;
using Eldeza.DataStream;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData;

[FacadeComparer(typeof(SystemEqualityComparer))]
[PredefinedFamily("{2E2552AF-4D0C-4106-92BD-02828B90D18D}", "System")]
public interface ISystem : ISingleFamilyFacade
{
    /// <summary>
    /// The names here are string literals and no lock state is passed, so the attribute's default
    /// applies. Renaming the property classes does not update these names.
    /// </summary>
    [FamilyProperty("Name", "SystemName", "System", PropertyEditMode.Hidden)]
    string? Name { get; }

    [FamilyProperty("HighlightColor", "Color", "System", PropertyEditMode.Hidden)]
    Color HighlightColor { get; }
}
