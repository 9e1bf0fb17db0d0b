/*
 * Declares a 3D view filter that stores which systems are hidden, as a list of repository object
 * ids.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Represents a 3D view filter by systems.
/// </summary>
[PredefinedFamily("{12940805-C699-4AE5-B0BB-923AC2E31261}", "VisibleSystemsSelection")]
[FacadeComparer(typeof(VisibleSystemsSelectionEqualityComparer))]
public interface IVisibleSystemsSelection : ISingleFamilyFacade, IViewDocumentFilter
{
    /// <summary>
    /// nameof(System) yields System, the same group name that the system facade gives as a literal.
    /// This property is locked by default.
    /// </summary>
    [FamilyProperty(nameof(ViewFilter.HiddenSystemProductIds), nameof(VisibleSystems), nameof(System), PropertyEditMode.Hidden, lockState: LockState.LockDefault)]
    IReadOnlyList<RepositoryObjectId> HiddenSystemIds { get; }
}
