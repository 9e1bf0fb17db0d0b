/*
 * Serialises a whole exchange model into an ExchangeModelDto. Convert first numbers every product,
 * then gathers and converts the family descriptions, then converts each product by dispatching on
 * new or existing. The number map is passed down to product and instance conversion so instances
 * can refer to products by number rather than by object reference. The description set joins the
 * model's own family descriptions with the excluded descriptions of new products, so every
 * excluded family also gets written.
 */
using System.ComponentModel;
using Eldeza.Api.Model.Serialization.Interfaces;
using Eldeza.Api.Model.Serialization.Protobuf.Dto;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.Serialization.Protobuf.Converters;

[NamingScheme(NamingScheme.PascalCase)]
internal sealed class ProtobufExchangeModelToDtoConverter : IExchangeModelToDtoConverter<ExchangeModelDto>
{
    private readonly FamilyDescriptionToDtoConverter _familyDescriptionToDtoConverter;
    private readonly PropertyContainerToDtoConverter _propertyContainerToDtoConverter;
    private readonly ProductInstanceToDtoConverter   _productInstanceToDtoConverter;

    public ProtobufExchangeModelToDtoConverter(FamilyDescriptionToDtoConverter  familyDescriptionToDtoConverter,
                                               PropertyContainerToDtoConverter  propertyContainerToDtoConverter,
                                               ProductInstanceToDtoConverter    productInstanceToDtoConverter)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescriptionToDtoConverter);
        Guard.ThrowIf.Argument.IsNull(propertyContainerToDtoConverter);
        Guard.ThrowIf.Argument.IsNull(productInstanceToDtoConverter);
        _familyDescriptionToDtoConverter = familyDescriptionToDtoConverter;
        _propertyContainerToDtoConverter = propertyContainerToDtoConverter;
        _productInstanceToDtoConverter   = productInstanceToDtoConverter;
    }

    public ExchangeModelDto Convert(IReadOnlyExchangeModel model)
    {
        Guard.ThrowIf.Argument.IsNull(model);

        // Must run before any product is converted, because ConvertNewProduct,
        // ConvertExistingProduct and ConvertInstances all index this map.
        var idByProduct = AssignSerializationIds(model);
        var familyDescriptionsUnion = CollectAllFamilyDescriptions(model);

        var descriptionDtos = new List<FamilyDescriptionDto>(familyDescriptionsUnion.Count);
        // The DTO order follows the set's enumeration order, which HashSet does not define.
        foreach (var familyDescription in familyDescriptionsUnion)
            descriptionDtos.Add(_familyDescriptionToDtoConverter.Convert(familyDescription));

        var productDtos = new List<ProductDto>(model.Products.Count);
        foreach (var product in model.Products)
            productDtos.Add(ConvertProduct(product, idByProduct));

        return new ExchangeModelDto
        {
            FormatVersion          = 1,
            ProjectId              = model.ProjectId,
            FamilyDescriptions     = descriptionDtos,
            Products               = productDtos
        };
    }

    [Localizable(false)]
    private ProductDto ConvertProduct(IReadOnlyExchangeProduct product,
                                      IReadOnlyDictionary<IReadOnlyExchangeProduct, SerializationProductId> idByProduct)
    {
        // New products are matched before existing ones, so a product implementing both interfaces
        // is written as new.
        return product switch
        {
            IReadOnlyNewExchangeProduct newProduct      => ConvertNewProduct(newProduct,      idByProduct),
            IReadOnlyExistingExchangeProduct existing   => ConvertExistingProduct(existing,   idByProduct),
            _ => throw new InvalidOperationException($"Unknown product type '{product.GetType()}'.")
        };
    }

    private ProductDto ConvertNewProduct(IReadOnlyNewExchangeProduct product,
                                          IReadOnlyDictionary<IReadOnlyExchangeProduct, SerializationProductId> idByProduct)
    {
        return new ProductDto
        {
            Id                       = idByProduct[product],
            Kind                     = ProductKinds.Of(product),
            KeyProperties            = _propertyContainerToDtoConverter.Convert(product.KeyProperties),
            Properties               = _propertyContainerToDtoConverter.Convert(product.Properties),
            FamilyDescriptionIds     = ConvertFamilyDescriptionIds(product.FamilyDescriptions),
            ExcludedFamilyDescriptionIds = ConvertFamilyDescriptionIds(product.ExcludedFamilyDescriptions),
            Instances                = ConvertInstances(product, idByProduct)
        };
    }

    private ProductDto ConvertExistingProduct(IReadOnlyExistingExchangeProduct product,
                                               IReadOnlyDictionary<IReadOnlyExchangeProduct, SerializationProductId> idByProduct)
    {
        // Existing products carry only id, default kind, model id and instances; key properties,
        // properties and family id lists are left unset.
        return new ProductDto
        {
            Id          = idByProduct[product],
            Kind        = ProductKind.Default,
            ModelId     = product.ProductId.SerializedValue,
            Instances   = ConvertInstances(product, idByProduct)
        };
    }

    private List<ProductInstanceDto> ConvertInstances(IReadOnlyExchangeProduct product,
                                                      IReadOnlyDictionary<IReadOnlyExchangeProduct, SerializationProductId> idByProduct)
    {
        var list = new List<ProductInstanceDto>(product.ProductInstances.Count);
        foreach (var instance in product.ProductInstances)
            list.Add(_productInstanceToDtoConverter.Convert(instance, idByProduct));
        return list;
    }

    private static Dictionary<IReadOnlyExchangeProduct, SerializationProductId> AssignSerializationIds(IReadOnlyExchangeModel model)
    {
        // Reference equality gives each product object its own number even if two products compare
        // equal, and the ids stay stable regardless of any Equals override.
        var lookup = new Dictionary<IReadOnlyExchangeProduct, SerializationProductId>(
            model.Products.Count,
            ReferenceEqualityComparer.Instance);
        // Numbering starts at 1 in model.Products order. For example, three products receive 1, 2
        // and 3.
        var nextIndex = 1;
        foreach (var product in model.Products)
            lookup[product] = new SerializationProductId(nextIndex++);
        return lookup;
    }

    /// <summary>
    /// Writes only the Guids; the descriptions themselves go into the model's FamilyDescriptions
    /// list.
    /// </summary>
    private static List<Guid> ConvertFamilyDescriptionIds(IReadOnlyCollection<IExchangeFamilyDescription> familyDescriptions)
    {
        var list = new List<Guid>(familyDescriptions.Count);
        foreach (var familyDescription in familyDescriptions)
            list.Add(familyDescription.Id.ToGuid());
        return list;
    }

    private static HashSet<IExchangeFamilyDescription> CollectAllFamilyDescriptions(IReadOnlyExchangeModel model)
    {
        // Deduplicates by object identity: the same description object appears once, but equal yet
        // distinct objects are both kept.
        var set = new HashSet<IExchangeFamilyDescription>(model.FamilyDescriptions, ReferenceEqualityComparer.Instance);
        // Only excluded descriptions of new products are added here. A new product's included
        // FamilyDescriptions are not added to the set by this loop.
        foreach (var newProduct in model.Products.OfType<IReadOnlyNewExchangeProduct>())
        {
            foreach (var excluded in newProduct.ExcludedFamilyDescriptions)
                set.Add(excluded);
        }
        return set;
    }
}
