/*
 * Caches the old-or-new construction kind of each product by product id, so that one conversion
 * computes each product's kind only once, both for GetKind and for IsOldBuildingOrLevel.
 */
using System.Collections.Generic;
using Eldeza.Constructions.OldLevelsConversion;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion
{
  internal sealed class OldOrNewConstructionKindCache
  {
    /// <summary>
    /// Entries are never invalidated. A product keeps the kind it had at its first lookup, even if
    /// it changes later.
    /// </summary>
    private readonly Dictionary<ProductId, OldOrNewConstructionKind> _kindByProduct
      = new Dictionary<ProductId, OldOrNewConstructionKind>();
    internal OldOrNewConstructionKind GetKind(IReadOnlyProduct product)
    {
      Guard.ThrowIf.Argument.IsNull(product, nameof(product));
      if (!_kindByProduct.TryGetValue(product.Id, out OldOrNewConstructionKind kind))
      {
        kind = OldOrNewConstructionKinds.GetKind(product);
        _kindByProduct.Add(product.Id, kind);
      }
      return kind;
    }
    internal bool IsOldBuildingOrLevel(IReadOnlyProduct product)
    {
      Guard.ThrowIf.Argument.IsNull(product, nameof(product));
      // Goes through GetKind, so this check also fills and reuses the cache.
      return OldOrNewConstructionKinds.IsOldBuildingOrLevel(GetKind(product));
    }
  }
}
