/*
 * Declares the VisibleLevelsSelection family, which acts as both a product filter and a
 * view-document filter by listing the ids of levels to hide.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.Levels
{
    /// <summary>
    /// HiddenLevelIds is nullable, so a missing list and an empty list are distinct cases for
    /// readers, and each id refers to a Product-type object.
    /// </summary>
    [PredefinedFamily("{9EABD751-63DC-40a0-9A1D-4E858BA35874}", "VisibleLevelsSelection")]
    [FacadeComparer(typeof(VisibleLevelsSelectionEqualityComparer))]
    public interface IVisibleLevelsSelection : ISingleFamilyFacade, IProductFilter, IViewDocumentFilter, IViewDocumentFamily
    {
        /// <summary>
        /// Список Id уровней, которые необходимо скрыть на видовом фильтре.
        /// </summary>
        [FamilyProperty("HiddenStoreyIds", "VisibleLevels", "Level", PropertyEditMode.Editable, lockState: LockState.AlwaysLock)]
        IReadOnlyList<InstanceId>? HiddenLevelIds { get; }
    }
}
