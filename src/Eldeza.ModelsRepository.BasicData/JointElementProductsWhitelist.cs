/*
 * Decides whether a joint element product may be used. A null set means every product passes;
 * otherwise only members of the given set do.
 */
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Collections.WriteProtected.Constant.Set;




namespace Eldeza.ModelsRepository.BasicData;


public sealed class JointElementProductsWhitelist
{
    readonly ConstantSet<ModelId>?
        _allowedProducts;

    JointElementProductsWhitelist(ConstantSet<ModelId>? allowedProducts) =>_allowedProducts = allowedProducts;

    public static JointElementProductsWhitelist CreateAllowingAll() => new(null);

    public static JointElementProductsWhitelist CreateAllowingGiven(ConstantSet<ModelId> allowedProducts )
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(allowedProducts.IsValid, nameof(allowedProducts));
        return new(allowedProducts);
    }
    /// <summary>
    /// The fallback to true when the set is null is what makes CreateAllowingAll accept any id.
    /// </summary>
    public Boolean IsAllowed(ModelId jointElementProductId) => _allowedProducts?.Contains(jointElementProductId) ?? true;
}
