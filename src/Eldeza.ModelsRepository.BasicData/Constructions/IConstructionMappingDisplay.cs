using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.BasicData.Constructions
{
    /// <summary>
    /// Семейство отображения привязки по назначению вложенной графики к конструкциям хост-объекта.
    /// </summary>
    [PredefinedFamily("{165557D9-CD76-40B3-B493-D3CF34B89062}", "ConstructionMappingDisplay")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
    [FacadeComparer(typeof(ConstructionMappingDisplayEqualityComparer))]
    public interface IConstructionMappingDisplay : ISingleFamilyFacade,
                                                   IProductFilter
    {
        /// <summary>
        /// Наименование конструкции хост-объекта.
        /// </summary>
        [FamilyProperty(nameof(Name), "HostConstruction", "ConstructionMappingDisplay", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        string Name { get; }

        /// <summary>
        /// Конструкция хост-объекта, из которой перенесено назначение.
        /// </summary>
        [PropertySerializedType(typeof(InstanceId))]
        [FamilyProperty(nameof(ConstructionId), "Construction", "ConstructionMappingDisplay", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
        ProductInstanceId ConstructionId { get; }

        /// <summary>
        /// Расположение конструкции хост-объекта.
        /// </summary>
        [FamilyProperty(nameof(Path), "Location", "ConstructionMappingDisplay", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        string Path { get; }
    }
}
