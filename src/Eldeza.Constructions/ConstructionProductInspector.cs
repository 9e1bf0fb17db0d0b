/*
 * Tells whether a product carries the construction family, remembering each product's answer by id
 * so the family check runs once per product for this inspector.
 */
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Constructions;

internal sealed class ConstructionProductInspector
{
    private readonly Dictionary<ProductId, bool> _isConstructionByProduct = new();

    /// <summary>
    /// Whether the product carries the construction family.
    /// </summary>
    internal bool IsConstructionProduct(IReadOnlyProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        // Entries are only added, never removed, so a product's first answer is returned on every
        // later call, even if its families have since changed.
        if (!_isConstructionByProduct.TryGetValue(product.Id, out bool isConstruction))
        {
            isConstruction = product.ContainsPredefinedFamilies<IConstruction>();
            _isConstructionByProduct.Add(product.Id, isConstruction);
        }

        return isConstruction;
    }
}
