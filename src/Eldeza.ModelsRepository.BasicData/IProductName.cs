using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Фасад для доступа к наименованию продукта.
    /// </summary>
    [PredefinedFamily("{22D9F224-0E4D-4A30-B420-DFFB5F9BBCA1}", "ProductName")]
    [FacadeComparer(typeof(ProductNameEqualityComparer))]
    [NecessarilyFamily]
    public interface IProductName:
        ISingleFamilyFacade
    {
        /// <summary>
        /// Получает наименование.
        /// </summary>
        [FamilyProperty("Name", "ProductName", "ProductName", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        string Name { get; }
    }
}
