using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ObjectsClassification;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Фасад для доступа к данным активной бизнес-системы в текущем документе.
    /// </summary>
    [PredefinedFamily("{C7870361-7590-443C-BD71-E5323BA63E43}", "CurrentSystem")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
    [FacadeComparer(typeof(CurrentSystemSelectionEqualityComparer))]
    public interface ICurrentSystemSelection:
        ISingleFamilyFacade,
        IViewDocumentFamily,
        IProductFilter
    {
        /// <summary>
        /// Получает ID бизнес-системы.
        /// </summary>
        [ReferencedObjectId(ReferencedObjectType.Product)]
        [FamilyProperty("SystemProductId", "CurrentSystem", "System", 
            PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        RepositoryObjectId SystemId { get; }
    }
}
