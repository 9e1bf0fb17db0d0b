using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.BasicData.Constructions
{
    /// <summary>
    /// Семейство привязки вложенной графики к конструкции для отображения.
    /// </summary>
    [PredefinedFamily("{5507455E-C159-4DE5-975F-94DB42E82AC7}", "ConstructionBindingDisplay")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
    [FacadeComparer(typeof(ConstructionBindingDisplayEqualityComparer))]
    public interface IConstructionBindingDisplay : ISingleFamilyFacade,
                                                   IProductFilter
    {
        /// <summary>
        /// Наименование конструкции.
        /// </summary>
        [FamilyProperty(nameof(Name), "ConstructionName", "ConstructionBindingDisplay", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        string Name { get; }

        /// <summary>
        /// Конструкция привязки.
        /// </summary>
        [ReferencedObjectId(ReferencedObjectType.ProductInstance)]
        [PropertySerializedType(typeof(InstanceId))]
        [FamilyProperty(nameof(ConstructionId), "Construction", "ConstructionBindingDisplay", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
        ProductInstanceId ConstructionId { get; }

        /// <summary>
        /// Расположение конструкции привязки.
        /// </summary>
        [FamilyProperty(nameof(Path), "Location", "ConstructionBindingDisplay", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        string Path { get; }

        /// <summary>
        /// Источник конструкции привязки.
        /// </summary>
        [FamilyProperty(nameof(Source), "BindingSource", "ConstructionBindingDisplay", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        string Source { get; }
    }
}
