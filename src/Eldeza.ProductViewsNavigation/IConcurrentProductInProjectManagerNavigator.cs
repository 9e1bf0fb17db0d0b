using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ProductViewsNavigation;

/// <summary>
/// Shows in the project manager's tree the product a product instance is made of.
/// </summary>
public interface IConcurrentProductInProjectManagerNavigator
{
    /// <summary>
    /// Whether the instance and the product it is made of are in the project.
    /// </summary>
    bool CanShowProductForInstance(ProductInstanceId productInstanceId);

    /// <summary>
    /// Selects in the project manager's tree the product the instance is made of; false when the
    /// instance or its product is not in the project.
    /// </summary>
    bool TryShowProductForInstance(ProductInstanceId productInstanceId);
}
