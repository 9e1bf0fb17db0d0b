using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Фасад для доступа к данным импортированного компонента после перезагрузки
    /// </summary>
    [PredefinedFamily("{1F8D053D-36C5-4570-98DA-A00D6BC0584B}", "IfcImportedComponentReference")]
    [FacadeComparer(typeof(IfcComponentReferenceEqualityComparer))]
    [FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
    public interface IIfcImportedProductReference :
        IMultipleFamilyFacade
    {
        /// <summary>
        /// GlobalId компонента из предыдущей модели
        /// </summary>
        [FamilyProperty("ImportedComponentIfcGlobalId", "ImportedComponentIfcGlobalId", "ImportedComponentProperties", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
        IfcGuid ImportedComponentIfcGlobalId { get; }

        /// <summary>
        /// ID компонента из предыдущей модели
        /// </summary>
        [PropertySerializedType(typeof(RepositoryObjectId))]
        [FamilyProperty("MatchingProductId", "ProductId", "ImportedComponentProperties", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
        ProductId ProductId { get; }
    }
}
