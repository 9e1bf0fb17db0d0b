/*
 * Builds objects that join a product, or a product instance, with its predefined and custom family
 * facades, both passed as read-only lists.
 */
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.DataCache;

/// <summary>
///     Thread Safe
/// </summary>
public interface IConcurrentObjectsWithEveryFamilyCreator
{
    /// <summary>
    /// Takes a product id with both facade lists and returns the product-level object.
    /// </summary>
    IProductWithEveryFamily CreateProductWithEveryFamily(
        ProductId productId,
        ReadOnlyList<IPredefinedFamilyFacade> predefinedFamilyFacades,
        ReadOnlyList<ICustomFamilyFacade> customFamilyFacades);

    /// <summary>
    /// Does the same for a product instance id and returns the instance-level object.
    /// </summary>
    IInstanceWithEveryFamily CreateInstanceWithEveryFamily(
        ProductInstanceId productInstanceId,
        ReadOnlyList<IPredefinedFamilyFacade> predefinedFamilyFacades,
        ReadOnlyList<ICustomFamilyFacade> customFamilyFacades);
}
