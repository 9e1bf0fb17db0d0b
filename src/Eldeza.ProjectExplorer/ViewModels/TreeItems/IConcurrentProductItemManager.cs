using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems;

/// <summary>
/// Places the project's products, as product items, in the folders of a repository item.
/// </summary>
public interface IConcurrentProductItemManager
{
    /// <summary>
    /// Adds, moves and removes product items so that the repository item holds the project's and the deprecated
    /// products.
    /// </summary>
    void UpdateProductsFor(RepositoryItem targetRepositoryItem, IProjectData newProjectData,
        DeprecatedProductsData newDeprecatedProductsData);

    /// <summary>
    /// Does as <see cref="UpdateProductsFor"/> for the changed products only.
    /// </summary>
    void UpdateChangedProductsFor(RepositoryItem targetRepositoryItem, IProjectData newProjectData,
        DeprecatedProductsData newDeprecatedProductsData, IReadOnlySet<ProductId> changedProductIds);
}
