using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Фасад для доступа к данным агрегирующего продукта
    /// </summary>
    [PredefinedFamily("{0DFC7399-0415-4E12-8C63-04CD1ABD1556}", "IFCModelAggregatingProduct")]
    [FacadeComparer(typeof(IfcModelAggregatingProductEqualityComparer))]
    [FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
    public interface IIfcModelAggregatingProduct :
        ISingleFamilyFacade
    {
        /// <summary>
        /// Получает идентификатор IFC-спецификации
        /// </summary>
        [FamilyProperty("AggregatedIfcProjectId", "AggregatedIfcProjectId", "ImportedComponentProperties", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
        ImportedIfcProjectId AggregatedIfcProjectId { get; }
    }
}
