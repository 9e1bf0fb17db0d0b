/*
 * Finds property instances by family field id on products and product instances, through mutable
 * and read-only overloads that share one rule: take the first family with the field's facade id
 * and return its property only if that family is a single family containing it, otherwise null.
 * ContainsAll applies this lookup to every key of a property value set.
 */
using Eldeza.Api.Model;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal static class PropertyLookup
{
    public static IPropertyInstance? Find(IProduct product, FamilyFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        // A default FamilyFieldId is invalid and rejected here before any lookup.
        Guard.ThrowIf.Argument.IsStructNotInitialized(fieldId.IsValid, nameof(fieldId));

        // A missing family gives null, which the private overload turns into a null result.
        return Find(product.FirstOrDefaultFamily(fieldId.FacadeId)?.AsRepositoryObject(), fieldId.PropertyId);
    }

    public static IPropertyInstance? Find(IProductInstance productInstance, FamilyFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
        Guard.ThrowIf.Argument.IsStructNotInitialized(fieldId.IsValid, nameof(fieldId));

        return Find(productInstance.FirstOrDefaultFamily(fieldId.FacadeId)?.AsRepositoryObject(), fieldId.PropertyId);
    }

    public static IReadOnlyPropertyInstance? Find(IReadOnlyProduct product, FamilyFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsStructNotInitialized(fieldId.IsValid, nameof(fieldId));

        return Find(product.FirstOrDefaultFamily(fieldId.FacadeId)?.AsRepositoryObject(), fieldId.PropertyId);
    }

    public static IReadOnlyPropertyInstance? Find(IReadOnlyProductInstance productInstance, FamilyFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
        Guard.ThrowIf.Argument.IsStructNotInitialized(fieldId.IsValid, nameof(fieldId));

        return Find(productInstance.FirstOrDefaultFamily(fieldId.FacadeId)?.AsRepositoryObject(), fieldId.PropertyId);
    }

    public static bool ContainsAll(IProduct product, IReadOnlyExchangePropertyValues values)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(values, nameof(values));

        // True for an empty value set; otherwise false as soon as one description has no matching
        // single-family property, e.g. two keys where the second's family is absent give false.
        return values.Values.Keys.All(description => Find(product, description.ToFamilyFieldId()) is not null);
    }

    public static bool ContainsAll(IProductInstance productInstance, IReadOnlyExchangePropertyValues values)
    {
        Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
        Guard.ThrowIf.Argument.IsNull(values, nameof(values));

        return values.Values.Keys.All(description => Find(productInstance, description.ToFamilyFieldId()) is not null);
    }

    private static IPropertyInstance? Find(IFamily? family, DataValueFieldId propertyId)
    {
        // Families that are not single families never yield a property, even when they hold it;
        // ContainsProperty is checked first so an absent property gives null rather than reaching
        // GetProperty.
        if (family is not { FamilyDescription: { IsSingleFamily: true } } || !family.AsReadOnly().ContainsProperty(propertyId))
        {
            return null;
        }

        return family.GetProperty(propertyId);
    }

    private static IReadOnlyPropertyInstance? Find(IReadOnlyFamily? family, DataValueFieldId propertyId)
    {
        if (family is not { FamilyDescription: { IsSingleFamily: true } } || !family.ContainsProperty(propertyId))
        {
            return null;
        }

        return family.GetProperty(propertyId);
    }
}
