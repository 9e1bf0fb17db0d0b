/*
 * Builds the mapping graph for one exchange model: a product map for each exchange product, the
 * links from product instances to their products, and a map for each family description keyed by
 * its facade id.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Eldeza.Api.Model;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal sealed class ExchangeModelMap
{
    private readonly ProductsMap _productsMap = new();

    public ExchangeModelMap(IReadOnlyExchangeModel exchangeModel)
    {
        Guard.ThrowIf.Argument.IsNull(exchangeModel);

        ExchangeModel = exchangeModel;

        // ToList runs GetOrAdd eagerly, once for each exchange product, in model order.
        Products = exchangeModel.Products.Select(_productsMap.GetOrAdd).ToList();

        // The lookup holds the full product list before any product resolves its instances.
        // ToDictionary throws if two entries share an exchange product.
        var productDictionary = Products.ToDictionary(p => p.ExchangeProduct);
        Products.ForEach(p => p.MapProductForProductInstance(productDictionary));

        FamilyDescriptions = exchangeModel.FamilyDescriptions
                                          .Select(fd => new FamilyDescriptionMap(fd))
                                          .ToDictionary(f => f.Id);
    }

    public IReadOnlyExchangeModel ExchangeModel { get; }

    public IReadOnlyList<ProductMap> Products { get; }

    public IReadOnlyDictionary<FamilyFacadeId, FamilyDescriptionMap> FamilyDescriptions { get; }
}
