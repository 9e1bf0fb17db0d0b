using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Фасад для доступа к данным глобального идентификтора
    /// </summary>
    [PredefinedFamily("{B7E8A3F1-5D2C-4E9A-8F6B-1C3D5E7A9B0D}", "IfcGlobalId")]
    [FacadeComparer(typeof(IfcGlobalIdEqualityComparer))]
    [FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
    public interface IIfcGlobalId:
        ISingleFamilyFacade
    {
        /// <summary>
        /// Получает глобальный идентификатор
        /// </summary>
        [FamilyProperty("IfcGlobalId", "IfcGlobalId", "IfcCategory", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
        IfcGuid IfcGlobalId { get; }
    }
}
