/*
 * A product counts as a construction only when it carries an IConstruction family and no
 * ILeaderTemplate family, so a product with both is not treated as one.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions;

public static class ConstructionProducts
{
    public static bool IsConstruction(this IReadOnlyProduct product)
    {
        ThrowIf.Argument.IsNull(product);
        
        return product.ContainsPredefinedFamilies<IConstruction>() && !product.ContainsPredefinedFamilies<ILeaderTemplate>();
    }
}
