using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.BasicData.Constructions
{
    /// <summary>
    /// Семейство фильтрации видов по текущей конструкции.
    /// </summary>
    [PredefinedFamily("{DE548F30-8F6C-4EF9-92B3-45C129671477}", "ViewCurrentConstruction")]
    [FacadeComparer(typeof(ViewCurrentConstructionEqualityComparer))]
    public interface IViewCurrentConstruction : ISingleFamilyFacade, IViewDocumentFamily
    {
        /// <summary>
        /// Текущая конструкция.
        /// </summary>
        [PropertySerializedType(typeof(InstanceId))]
        [FamilyProperty(nameof(ConstructionId), "CurrentConstruction", "Construction", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        ProductInstanceId ConstructionId { get; }
    }
}
