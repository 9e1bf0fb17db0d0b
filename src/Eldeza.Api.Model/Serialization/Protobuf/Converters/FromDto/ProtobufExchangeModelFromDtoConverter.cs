/*
 * Rebuilds an exchange model from its protobuf DTO. After the format version is checked, family
 * descriptions are converted into a registry and a property description lookup. Products are then
 * processed in two passes over the same DTO list: the first creates every product and records it
 * by serialization id, and the second restores the properties of new products and attaches
 * instances. The id map is shared by both passes, and the first pass must finish before the second
 * so that instances can refer to products listed later. An invalid instance reference throws, and
 * no model is returned.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Eldeza.Api.Model.Identifiers;
using JetBrains.Annotations;
using Eldeza.Api.Model.Serialization.Interfaces;
using Eldeza.Api.Model.Serialization.Protobuf.Dto;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Api.Model.Serialization.Protobuf.Converters.FromDto;

internal sealed class ProtobufExchangeModelFromDtoConverter : IExchangeModelFromDtoConverter<ExchangeModelDto>
{
    [NotNull] private readonly FamilyDescriptionFromDtoConverter _familyDescriptionFromDtoConverter;
    [NotNull] private readonly PropertyContainerFromDtoConverter _containerFromDtoConverter;
    /// <summary>
    /// Both converters are required. The family converter builds the registry, and the container
    /// converter fills every property container of products and instances.
    /// </summary>
    public ProtobufExchangeModelFromDtoConverter(FamilyDescriptionFromDtoConverter familyDescriptionFromDtoConverter, PropertyContainerFromDtoConverter containerFromDtoConverter)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescriptionFromDtoConverter);
        Guard.ThrowIf.Argument.IsNull(containerFromDtoConverter);
        _familyDescriptionFromDtoConverter = familyDescriptionFromDtoConverter;
        _containerFromDtoConverter = containerFromDtoConverter;
    }

    public IReadOnlyExchangeModel Convert(ExchangeModelDto dto)
    {
        Guard.ThrowIf.Argument.IsNull(dto);

        // Checked before any conversion work, so an unsupported model fails without building
        // anything.
        EnsureFormatSupported(dto.FormatVersion);

        //создаем описания свойствам
        var familyRegistry = _familyDescriptionFromDtoConverter.Convert(dto.FamilyDescriptions);
        // Pass 2 uses this lookup, derived from the registry, to match stored properties to their
        // descriptions.
        var lookup = PropertyDescriptionLookupCreator.Create(familyRegistry);

        var model = new ExchangeModel(dto.ProjectId);

        // Pass 1: materialise every product so an instance can always reference a product that
        // comes later in the model. Existing products resolve to an EldezaModelId handle.
        var productById = new Dictionary<SerializationProductId, ExchangeProductBase>(dto.Products.Count);
        foreach (var productDto in dto.Products)
        {
            // Indexer assignment: a repeated id replaces the earlier map entry, even though
            // AddProduct has already added both products to the model.
            productById[productDto.Id] = AddProduct(model, productDto, familyRegistry);
        }

        // Pass 2: restore each new product's own properties and its instances.
        foreach (var productDto in dto.Products)
        {
            var product = productById[productDto.Id];
            // Only new products carry properties of their own. Existing ones are handles, so they
            // skip this step but can still own instances.
            if (product is NewExchangeProduct newProduct)
            {
                RestoreProductProperties(newProduct, productDto, lookup);
            }
            // Runs for every product, new or existing.
            AttachInstances(productById, product, productDto, lookup);
        }

        // Returned only after both passes complete; an exception in either pass leaves the partly
        // built model unreturned.
        return model;
    }

    [Localizable(false)]
    private static void EnsureFormatSupported(int formatVersion)
    {
        // Version 0 throws, and so does any version above 1, while 1 passes.
        if (formatVersion == 0)
        {
            throw new InvalidOperationException(
                $"Exchange model has no format version: it was written before format versioning was introduced and cannot be read safely. Re-export the model.");
        }

        if (formatVersion > 1)
        {
            throw new InvalidOperationException(
                $"Exchange model format version {formatVersion} is newer than the supported version 1. Update the application.");
        }
    }

    /// <summary>
    /// Creates the model-level product for a DTO. A product with a <see cref="ProductDto.ModelId"/>
    /// attaches to the repository's existing product; otherwise a new product is created.
    /// </summary>
    private static ExchangeProductBase AddProduct(ExchangeModel model, ProductDto productDto, ConstantDictionary<Guid, IExchangeFamilyDescription> familyRegistry)
    {
        // A null or empty ModelId means a new product; any other value becomes a reference to an
        // existing product.
        if (!string.IsNullOrEmpty(productDto.ModelId))
        {
            var existing = new ExistingExchangeProduct(new EldezaModelId(productDto.ModelId));
            model.AddDeserializedProduct(existing);
            return existing;
        }

        var product = CreateNewProduct(productDto, familyRegistry);
        model.AddDeserializedProduct(product);
        return product;
    }

    private static NewExchangeProduct CreateNewProduct(ProductDto productDto, ConstantDictionary<Guid, IExchangeFamilyDescription> familyRegistry)
    {
        var product = ProductKinds.Create(productDto.Kind);

        foreach (var familyId in productDto.FamilyDescriptionIds)
        {
            // Family ids missing from the registry are skipped without error.
            if (familyRegistry.TryGetValue(familyId, out var family))
            {
                product.AddFamilyDescription(family);
            }
        }

        // Exclusions are applied after all additions, in DTO order.
        foreach (var familyId in productDto.ExcludedFamilyDescriptionIds)
        {
            if (familyRegistry.TryGetValue(familyId, out var family))
            {
                product.ExcludeFamilyDescription(family);
            }
        }

        return product;
    }

    private void RestoreProductProperties(NewExchangeProduct product, ProductDto productDto, ConstantDictionary<PropertyDescriptionKey, IExchangePropertyDescription> lookup)
    {
        // Key properties are filled before the other properties, both through the same lookup.
        _containerFromDtoConverter.Convert(product.KeyProperties, productDto.KeyProperties, lookup);
        _containerFromDtoConverter.Convert(product.Properties, productDto.Properties, lookup);
    }

    private void AttachInstances(IReadOnlyDictionary<SerializationProductId, ExchangeProductBase> productById, ExchangeProductBase owner, ProductDto productDto, ConstantDictionary<PropertyDescriptionKey, IExchangePropertyDescription> lookup)
    {
        foreach (var instanceDto in productDto.Instances)
        {
            // Instances resolve their product through the map filled in pass 1, so a product
            // listed later in the DTO is still found.
            if (!productById.TryGetValue(instanceDto.SerializationProductId, out var product))
            {
                throw new InvalidOperationException($"Instance references unknown product id '{instanceDto.SerializationProductId}'.");
            }

            // Only new products can be instanced; finding an existing product here throws.
            if (product is not NewExchangeProduct newProduct)
            {
                throw new InvalidOperationException($"Instance references existing product id '{instanceDto.SerializationProductId}': only new products can be instanced.");
            }

            // The owner may be new or existing, and the instance is created through the owner
            // rather than through the instanced product.
            var instance = owner.NewProductInstance(newProduct);

            if (!string.IsNullOrEmpty(instanceDto.LevelSerializedValue))
            {
                // Level is set only for a non-empty serialized value; otherwise it is left
                // untouched here.
                instance.Level = new EldezaInstanceRef(instanceDto.LevelSerializedValue);
            }

            // A system id that is missing from the map, or that names a product which isn't an
            // ExchangeSystem, leaves System unassigned without an error.
            if (productById.TryGetValue(instanceDto.SystemId, out var systemProduct) && systemProduct is ExchangeSystem system)
            {
                instance.System = system;
            }

            // Properties are filled after Level and System are assigned, with key properties
            // first.
            _containerFromDtoConverter.Convert(instance.KeyProperties, instanceDto.KeyProperties, lookup);
            _containerFromDtoConverter.Convert(instance.Properties, instanceDto.Properties, lookup);
        }
    }
}
