/*
 * Matches an exchange product instance to an existing nested repository instance by comparing key
 * property values.
 */
using System.Collections.Generic;
using Eldeza.Api.CollaborationRepository.Publishing;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal sealed class ProductInstanceMapper : IProductInstanceMapper
{
    private readonly IKeyValuesIdentityComparer _keyValuesComparer;

    public ProductInstanceMapper(IKeyValuesIdentityComparer keyValuesComparer)
    {
        Guard.ThrowIf.Argument.IsNull(keyValuesComparer);

        _keyValuesComparer = keyValuesComparer;
    }

    public bool TryMap(NestedInstanceCache nestedInstanceCache, ProductInstanceMap productInstanceMap, IPropertyMapper propertyMapper)
    {
        Guard.ThrowIf.Argument.IsNull(propertyMapper);
        Guard.ThrowIf.Argument.IsNull(nestedInstanceCache);
        Guard.ThrowIf.Argument.IsNull(productInstanceMap);

        // Candidates come from the instance's project group, or from all nested instances,
        // narrowed to those of the linked product. Reading Product throws if MapProduct was not
        // called.
        IReadOnlyList<ModelsRepository.Products.IProductInstance> allProductInstances = nestedInstanceCache.GetInstancesOfProduct(productInstanceMap.ExchangeProductInstance, productInstanceMap.Product.Product);

        for (int i = 0; i < allProductInstances.Count; i++)
        {
            ModelsRepository.Products.IProductInstance repoInstance = allProductInstances[i];
            // Key values are read from each candidate with the flag false, unlike the true the
            // publisher passes when writing. The first candidate whose values pass the comparer
            // wins.
            if (propertyMapper.TryMap(repoInstance, productInstanceMap.KeyPropertiesMap, false))
            {
                if (_keyValuesComparer.AreValuesIdentical(productInstanceMap.KeyPropertiesMap))
                {
                    productInstanceMap.Map(repoInstance);
                    return true;
                }
            }
        }

        // No candidate matched. Clearing the map leaves IsMapped false, which makes the publisher
        // create a new instance.
        productInstanceMap.ResetMap();
        return false;
    }
}
