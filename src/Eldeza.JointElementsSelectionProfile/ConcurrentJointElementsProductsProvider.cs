/*
 * Lists joint element products per equipment type and explains why requested products are not
 * usable as joint elements. Available products are read from the repository and template products
 * are skipped. Each product whose equipment type is among the requested types is recorded with its
 * id, name and series. The series is read through the field id supplied by the predefined
 * properties provider. For a set of product ids, each id that is not an available product of a
 * requested type is reported as deleted, not found, having several equipment types, or not a joint
 * element.
 */
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common;

namespace Eldeza.JointElementsSelectionProfile;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentJointElementsProductsProvider : IConcurrentJointElementsProductsProvider
{
    /// <summary>
    /// Family field id of the product-information series, taken once from the predefined properties
    /// and used to read each product's series.
    /// </summary>
    private readonly FamilyFieldId _seriesFamilyFieldId;
    
    public ConcurrentJointElementsProductsProvider(IConcurrentJointElementsPredefinedPropertiesProvider predefinedPropertiesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(predefinedPropertiesProvider);

        _seriesFamilyFieldId = predefinedPropertiesProvider.SeriesMatchingConditionSignature.FamilyFieldId;
    }
    
    public JointElementsProductsCatalog GetAvailableJointProducts(IRepositoryReadAccess readAccess, 
                                                                  ConstantList<SelectionProfileJointElementType> equipmentTypes)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsStructNotInitialized(equipmentTypes.IsValid);

        // Every requested type gets a builder up front, so types with no matching products still
        // appear in the catalog with empty lists.
        var byEquipmentType = equipmentTypes.ToDictionary(equipmentType => equipmentType, _ => ConstantList.CreateBuilder<JointElementProductInfo>());

        foreach (var product in readAccess.GetProducts(ObjectAccessStrategy.Available).ToReadOnly())
        {
            // Template products are excluded, and products with no equipment type or with a type
            // that was not requested are skipped.
            if (!product.ContainsPredefinedFamilies<ITemplateProduct>() &&
                product.TryGetEquipmentType(out var equipmentType) &&
                byEquipmentType.TryGetValue(equipmentType, out var counter))
            {
                var info = CreateProductInfo(product);
                counter.Add(info);
            }
        }

        // Each builder is moved into a constant list keyed by its equipment type.
        return new JointElementsProductsCatalog(byEquipmentType.ToConstantDictionary(pair => pair.Key, pair => pair.Value.MoveToConstant()));
    }

    public UnavailableJointElementProducts GetUnavailableJointProducts(IRepositoryReadAccess readAccess,
                                                                       ConstantSet<ProductId> productIds,
                                                                       ConstantList<SelectionProfileJointElementType> equipmentTypes)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsStructNotInitialized(productIds.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(equipmentTypes.IsValid);

        var counter = ConstantDictionary.CreateBuilder<ProductId, UnavailableJointElementProduct>();

        // Only ids that fail as joint elements are added; usable ones are left out of the result.
        foreach (var productId in productIds)
        {
            if (TryGetUnavailableProduct(readAccess, productId, equipmentTypes, out var unavailableProduct))
            {
                counter.Add(productId, unavailableProduct);
            }
        }

        return new UnavailableJointElementProducts(counter.MoveToConstant());
    }

    private static bool TryGetUnavailableProduct(IRepositoryReadAccess readAccess,
                                                 ProductId productId, 
                                                 ConstantList<SelectionProfileJointElementType> equipmentTypes,
                                                 out UnavailableJointElementProduct unavailableProduct)
    {
        // The current-version lookup has to come first; a product found only among old versions is
        // reported as deleted.
        if (readAccess.TryGetProduct(productId, out var product, ObjectAccessStrategy.Available))
        {
            // An available product of a requested equipment type is usable, so nothing is reported
            // for it.
            if (product.TryGetEquipmentType(out var equipmentType) && equipmentTypes.Contains(equipmentType))
            {
                unavailableProduct = default;
                return false;
            }
            
            unavailableProduct = new UnavailableJointElementProduct(product.GetProductName(), GetUnavailabilityReason(product));
            return true;
        }

        if (readAccess.TryGetProduct(productId, out var oldProduct, ObjectAccessStrategy.Any))
        {
            unavailableProduct = new UnavailableJointElementProduct(oldProduct.GetProductName(), JointElementProductUnavailabilityReason.Deleted);
            return true;
        }
        
        // Not even an old version exists, so no name is known and an empty string is stored.
        unavailableProduct = new UnavailableJointElementProduct(string.Empty, JointElementProductUnavailabilityReason.NotFound);
        return true;
    }

    private static JointElementProductUnavailabilityReason GetUnavailabilityReason(IReadOnlyProduct product)
    {
        var equipmentFamily = product.GetPredefinedFamilies<IEquipment>();
        // Skip(1).Any() is true only when more than one equipment family is present, and it avoids
        // counting them all; with zero or one family, the product is reported as not a joint
        // element.
        if (equipmentFamily.Skip(1).Any())
        {
            return JointElementProductUnavailabilityReason.HasSeveralEquipmentTypes;
        }

        return JointElementProductUnavailabilityReason.IsNotJointElement;
    }
    
    private JointElementProductInfo CreateProductInfo(IReadOnlyProduct product)
    {
        return new JointElementProductInfo(product.Id, product.GetProductName(), GetSeries(product));
    }
    
    private string? GetSeries(IReadOnlyProduct product)
    {
        // A product without the series field has no series and gets null.
        if (!product.TryGetFieldValue(_seriesFamilyFieldId, out var fieldValue, out var type))
        {
            return default;
        }
            
        // The series field must hold a string; any other type fails the invariant check rather
        // than reaching the cast.
        Guard.ThrowIf.Invariant.Failed(type == typeof(string), $"Series property value is not a string: {type}.");
        return (string)fieldValue;
    }

}
