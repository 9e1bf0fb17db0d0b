/*
 * Declares the CurrentTableViewProfile family, which records the product id of the profile that
 * holds the current view filter.
 */
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData.TableView
{
    /// <summary>
    /// The property is ReadOnly with AlwaysLock; it is typed as ProductId, but
    /// PropertySerializedType gives RepositoryObjectId as its serialized type, and access is
    /// Appendable, as for table view columns.
    /// </summary>
    [PredefinedFamily("8262A286-AF0D-4D79-AC9D-6B52C4589D56", "CurrentTableViewProfile")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Appendable)]
    [FacadeComparer(typeof(CurrentTableViewProfileEqualityComparer))]
    public interface ICurrentTableViewProfile : ISingleFamilyFacade
    {
        /// <summary>
        /// Id профиля, в котором сохранён текущий видовой фильтр.
        /// </summary>
        [FamilyProperty("ProfileProductId", "CurrentTableViewProfile", "ViewParameters", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        [PropertySerializedType(typeof(RepositoryObjectId))]
        ProductId ProfileProductId { get; }
    }
}
