using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ObjectsClassification;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Фасад для доступа к данным подсветки бизнес-систем.
    /// </summary>
    [PredefinedFamily("{3A5428A9-516C-42C9-8AE8-38E91EC71EEA}", "HighlightedSystems")]
    [FacadeComparer(typeof(HighlightedSystemsEqualityComparer))]
    public interface IHighlightedSystems:
        ISingleFamilyFacade,
        IViewDocumentFilter,
        IViewDocumentFamily
    {
        /// <summary>
        /// Получает ID бизнес-системы.
        /// </summary>
        [FamilyProperty
        (
            "HighlightedSystemsProductIds", 
            "HighlightedSystems", 
            "System", 
            PropertyEditMode.ReadOnly, 
            null, 
            LockState.AlwaysLock
        )]
        IReadOnlyList<RepositoryObjectId> ExcludedFromHighlightingSystemsIds { get; }
    }
}
