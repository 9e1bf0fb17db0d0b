/*
 * Builds preloaded, read-only snapshots of the evaluated property values of every family of a
 * product or a product instance, keyed first by family facade id and then by field id. The creator
 * fills one builder from three sources in a fixed order: predefined families, then predefined
 * custom families read by reflection from the facades, then user-defined custom families read from
 * the repository. The repository pass runs only when some custom facade was not handled by the
 * predefined pass. Both cache accesses arrive through OnCacheCreated and must be set before an
 * instance snapshot is created, because the instance path links each snapshot to its parent's
 * cache entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.StructLinq;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ObjectWithEveryFamily;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentObjectsWithEveryFamilyCreator 
    : IConcurrentDependentCacheCreatedListener<IInstanceWithEveryFamily>,
        IConcurrentDependentCacheCreatedListener<IProductWithEveryFamily>,
        IConcurrentObjectsWithEveryFamilyCreator
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentFamilyFacadeSchema _familyFacadeSchema;
    /// <summary>
    /// Stays null until the matching OnCacheCreated call; GetParentCacheEntry throws through
    /// ThrowIf.Field while either cache is unset.
    /// </summary>
    private IConcurrentCacheAccess<IProductWithEveryFamily>? _productWithEveryFamilyCache;
    private IConcurrentCacheAccess<IInstanceWithEveryFamily>? _instanceWithEveryFamilyCache;

    public ConcurrentObjectsWithEveryFamilyCreator(IConcurrentRepository repository, IConcurrentFamilyFacadeSchema familyFacadeSchema)
    {
        ThrowIf.Argument.IsNull(repository);
        ThrowIf.Argument.IsNull(familyFacadeSchema);
        _repository = repository;
        _familyFacadeSchema = familyFacadeSchema;
    }

    /// <summary>
    /// Capacity is the sum of both facade counts, so one entry per facade is expected. Because
    /// TryAdd keeps the first entry for a facade id, predefined families win over custom ones
    /// sharing an id. Example: 2 predefined and 3 custom facades, one of them user-defined, give
    /// capacity 5 and a predefined-custom count of 2, which differs from 3, so the repository pass
    /// runs.
    /// </summary>
    public IInstanceWithEveryFamily CreateInstanceWithEveryFamily(ProductInstanceId productInstanceId,
        ReadOnlyList<IPredefinedFamilyFacade> predefinedFamilyFacades, ReadOnlyList<ICustomFamilyFacade> customFamilyFacades)
    {
        // Rejects a default ReadOnlyList struct; an initialized but empty list is accepted and
        // simply adds nothing.
        ThrowIf.Argument.IsStructNotInitialized(predefinedFamilyFacades.IsValid);
        ThrowIf.Argument.IsStructNotInitialized(customFamilyFacades.IsValid);
        var builderByFamilyFacadeId = ConstantDictionary.CreateBuilder<FamilyFacadeId, IPropertyValuesProvider>(
            predefinedFamilyFacades.Count + customFamilyFacades.Count);
        AddPropertiesOfPredefinedFamilies(predefinedFamilyFacades, builderByFamilyFacadeId);
        var customPredefinedFamiliesAddedCount = AddPropertiesOfPredefinedCustomFamilies(
            customFamilyFacades, builderByFamilyFacadeId);
        // Opened unconditionally, unlike the product path, because the parent lookup needs the
        // connection even when no user-defined family is present; it is disposed when the method
        // returns.
        using var readAccess = _repository.ReadConnection();
        // Equal counts mean every custom facade was predefined, so the repository lookup of
        // user-defined families is skipped.
        if (customPredefinedFamiliesAddedCount != customFamilyFacades.Count)
        {
            AddPropertiesOfUserDefinedCustomFamilies(readAccess, customFamilyFacades, builderByFamilyFacadeId);
        }
        // May be null when the context id is empty and the product cannot be found.
        var parentCacheEntry = GetParentCacheEntry(readAccess, productInstanceId);
        return new PreloadedInstanceWithEveryFamily(new FamilyPropertyEvaluatedValuesProvider(
            builderByFamilyFacadeId.MoveToConstant()), parentCacheEntry);
    }

    /// <summary>
    /// Same three-pass build as the instance path, but with no parent lookup.
    /// </summary>
    public IProductWithEveryFamily CreateProductWithEveryFamily(ProductId productId,
        ReadOnlyList<IPredefinedFamilyFacade> predefinedFamilyFacades, ReadOnlyList<ICustomFamilyFacade> customFamilyFacades)
    {
        ThrowIf.Argument.IsStructNotInitialized(predefinedFamilyFacades.IsValid);
        ThrowIf.Argument.IsStructNotInitialized(customFamilyFacades.IsValid);
        var builderByFamilyFacadeId = ConstantDictionary.CreateBuilder<FamilyFacadeId, IPropertyValuesProvider>(
            predefinedFamilyFacades.Count + customFamilyFacades.Count);
        AddPropertiesOfPredefinedFamilies(predefinedFamilyFacades, builderByFamilyFacadeId);
        var customPredefinedFamiliesAddedCount = AddPropertiesOfPredefinedCustomFamilies(
            customFamilyFacades, builderByFamilyFacadeId);
        if (customPredefinedFamiliesAddedCount != customFamilyFacades.Count)
        {
            // Disposed at the end of this block, so the connection is opened only while
            // user-defined families are read.
            using var readAccess = _repository.ReadConnection();
            AddPropertiesOfUserDefinedCustomFamilies(readAccess, customFamilyFacades, builderByFamilyFacadeId);
        }
        // Built without a parent entry, so TryGetParentObject on the result always returns false.
        return new PreloadedProductWithEveryFamily(new FamilyPropertyEvaluatedValuesProvider(
            builderByFamilyFacadeId.MoveToConstant()));
    }

    /// <summary>
    /// Handles only facades that implement IUserDefinedCustomFamilyFacade. Each family is fetched
    /// by FamilyId, and every property is evaluated eagerly. The entry is keyed by the facade id
    /// stored in the family's own description, and a facade id already in the builder keeps its
    /// earlier entry.
    /// </summary>
    private static void AddPropertiesOfUserDefinedCustomFamilies(IRepositoryReadAccess readAccess,
        ReadOnlyList<ICustomFamilyFacade> customFamilyFacades,
        ConstantDictionary<FamilyFacadeId,
            IPropertyValuesProvider>.Builder propertiesByFamilyFacadeId)
    {
        var userDefinedFamilyFacades = customFamilyFacades.Where(item => item is IUserDefinedCustomFamilyFacade);
        foreach (var customFamilyFacade in userDefinedFamilyFacades)
        {
            if (!readAccess.TryGetCustomFamily(customFamilyFacade.FamilyId, out var family))
            {
                ThrowIf.Invariant.Failed(false, $"Can't find custom family {customFamilyFacade.FamilyId}");
            }
            // No capacity is given because the property count is only known while enumerating.
            var valuesByFieldId = ConstantDictionary.CreateBuilder<DataValueFieldId, object?>();
            foreach (var propertyInstance in family.GetProperties())
            {
                var value = propertyInstance.Evaluate().Value;
                valuesByFieldId.Add(propertyInstance.PropertyDescription.PropertyId, value);
            }
            var propertyValues = new EvaluatedPropertyValuesProvider(valuesByFieldId.MoveToConstant());
            propertiesByFamilyFacadeId.TryAdd(family.FamilyDescription.FacadeId, propertyValues);
        }
    }

    /// <summary>
    /// Reads values straight from the facade's CLR properties through the schema's PropertyInfo
    /// list. The returned count includes every facade processed, even one whose TryAdd was rejected
    /// as a duplicate, so callers can compare it with the total custom count to decide whether
    /// user-defined families remain.
    /// </summary>
    private int AddPropertiesOfPredefinedCustomFamilies(ReadOnlyList<ICustomFamilyFacade> customFamilyFacades,
        ConstantDictionary<FamilyFacadeId,
            IPropertyValuesProvider>.Builder propertiesByFamilyFacadeId)
    {
        var predefinedCustomFamilyFacades = customFamilyFacades.Where(item => !(item is IUserDefinedCustomFamilyFacade));
        var addedPredefinedCustomFamilyFacadeCount = 0;
        foreach (var customFamilyFacade in predefinedCustomFamilyFacades)
        {
            var familyDescription = _familyFacadeSchema.GetCustomFamilyDescription(
                customFamilyFacade.GetCustomFamilyFacadeType());
            // Materialized so that its Count can size the field builder.
            var facadePropertiesInfo = familyDescription.FacadePropertiesInfo.ToReadOnly();
            var valuesByFieldId = ConstantDictionary.CreateBuilder<DataValueFieldId, object?>(facadePropertiesInfo.Count);
            foreach (var propertyInfoProvider in facadePropertiesInfo)
            {
                var value = propertyInfoProvider.PropertyInfo.GetValue(customFamilyFacade);
                valuesByFieldId.Add(propertyInfoProvider.PropertyId, value); //no reference object for predefined custom family
            }
            var propertyValues = new EvaluatedPropertyValuesProvider(valuesByFieldId.MoveToConstant());
            propertiesByFamilyFacadeId.TryAdd(familyDescription.FacadeId, propertyValues);
            addedPredefinedCustomFamilyFacadeCount++;
        }
        return addedPredefinedCustomFamilyFacadeCount;
    }

    /// <summary>
    /// Property values come from reflection on the facade. Where a property declares a referenced
    /// object type, the raw value is replaced by the result of GetValueWithReferenceObject before
    /// it is stored.
    /// </summary>
    private void AddPropertiesOfPredefinedFamilies(ReadOnlyList<IPredefinedFamilyFacade> predefinedFamilyFacades,
        ConstantDictionary<FamilyFacadeId, IPropertyValuesProvider>.Builder propertiesByFamilyFacadeId)
    {
        foreach (var predefinedFamilyFacade in predefinedFamilyFacades)
        {
            var predefinedFamilyDescription = _familyFacadeSchema.GetPredefinedFamilyDescription(
                predefinedFamilyFacade.GetPredefinedFamilyFacadeType());
            var predefinedProperties = predefinedFamilyDescription.PredefinedProperties;
            var valuesByFieldId = ConstantDictionary.CreateBuilder<DataValueFieldId, object?>(
                predefinedProperties.TryGetNonEnumeratedCount(out var count) ? count : 0);
            foreach (var predefinedProperty in predefinedProperties)
            {
                var value = predefinedProperty.PropertyInfo.GetValue(predefinedFamilyFacade);
                if (predefinedProperty.ReferencedObjectType != null)
                {
                    value = GetValueWithReferenceObject(value, predefinedProperty.ReferencedObjectType.Value);
                }
                valuesByFieldId.Add(predefinedProperty.PropertyId, value);
            }
            var propertyValues = new EvaluatedPropertyValuesProvider(valuesByFieldId.MoveToConstant());
            propertiesByFamilyFacadeId.TryAdd(predefinedFamilyDescription.FacadeId, propertyValues);
        }
    }

    /// <summary>
    /// An empty ContextId means the id names a product directly: the product is looked up by the
    /// model id and its product cache entry is returned, or null when it is absent. Otherwise the
    /// entry of the bottom instance in the context chain is returned. Both caches are checked
    /// first, even though only one is used.
    /// </summary>
    private IDataCacheEntry<IObjectWithEveryFamily>? GetParentCacheEntry(IRepositoryReadAccess readAccess,
        ProductInstanceId productInstanceId)
    {
        ThrowIf.Field.IsNull(_instanceWithEveryFamilyCache);
        ThrowIf.Field.IsNull(_productWithEveryFamilyCache);
        if (productInstanceId.ContextId.IsEmpty())
        {
            if (readAccess.TryGetProduct(productInstanceId.DataObjectId.ModelId, out var product))
            {
                return _productWithEveryFamilyCache.GetOrAddDataCacheEntry(product.Id.AsUntyped());
            }
        }
        else
        {
            return _instanceWithEveryFamilyCache.GetOrAddDataCacheEntry(productInstanceId.GetBottomInstanceId().AsUntyped());
        }
        return null;
    }

    /// <summary>
    /// Cache-created callback that supplies the instance cache needed by GetParentCacheEntry.
    /// </summary>
    public void OnCacheCreated(IConcurrentCacheAccess<IInstanceWithEveryFamily> cacheAccess)
    {
        ThrowIf.Argument.IsNull(cacheAccess);
        _instanceWithEveryFamilyCache = cacheAccess;
    }
    public void OnCacheCreated(IConcurrentCacheAccess<IProductWithEveryFamily> cacheAccess)
    {
        ThrowIf.Argument.IsNull(cacheAccess);
        _productWithEveryFamilyCache = cacheAccess;
    }
}

/// <summary>
/// Immutable map from field id to an already evaluated value; values may be null.
/// </summary>
internal sealed class EvaluatedPropertyValuesProvider : IPropertyValuesProvider
{
    private readonly ConstantDictionary<DataValueFieldId, object?> _values;

    public EvaluatedPropertyValuesProvider(ConstantDictionary<DataValueFieldId, object?> values)
    {
        // Rejects a default ConstantDictionary struct; an empty dictionary is valid.
        ThrowIf.Argument.IsStructNotInitialized(values.IsValid);
        _values = values;
    }

    /// <summary>
    /// Every field with its evaluated value (a value may be null).
    /// </summary>
    public IEnumerable<KeyValuePair<DataValueFieldId, object>> Values => _values.AsEnumerable()!;

    /// <summary>
    /// Returns false when the family has no such field.
    /// </summary>
    public bool TryGetValue(DataValueFieldId dataValueFieldId, [MaybeNullWhen(false)] out object value) =>
        _values.TryGetValue(dataValueFieldId, out value);
}

/// <summary>
/// Two-level lookup: facade id to a family's values, then field id to a value.
/// </summary>
public sealed class FamilyPropertyEvaluatedValuesProvider : IFamilyPropertyValuesProvider
{
    private readonly ConstantDictionary<FamilyFacadeId, IPropertyValuesProvider> _values;

    public FamilyPropertyEvaluatedValuesProvider(ConstantDictionary<FamilyFacadeId, IPropertyValuesProvider> values)
    {
        ThrowIf.Argument.IsStructNotInitialized(values.IsValid);
        _values = values;
    }

    /// <summary>
    /// Every family facade with its values.
    /// </summary>
    public IEnumerable<KeyValuePair<FamilyFacadeId, IPropertyValuesProvider>> PropertyValues => _values.AsEnumerable();

    /// <summary>
    /// Returns false when the object has no family of that facade.
    /// </summary>
    public bool TryGetValues(FamilyFacadeId facadeId, [MaybeNullWhen(false)] out IPropertyValuesProvider valuesProvider) =>
        _values.TryGetValue(facadeId, out valuesProvider);

    /// <summary>
    /// Looks the field up in its family's values; false when the family or the field is absent.
    /// </summary>
    public bool TryGetValue(FamilyFieldIdInHierarchy familyFieldId, [MaybeNullWhen(false)] out object value)
    {
        // Example: a field id whose facade is not among the object's families returns false here,
        // without consulting any field map.
        if (!TryGetValues(familyFieldId.FacadeId, out var valuesProvider))
        {
            value = null;
            return false;
        }
        return valuesProvider.TryGetValue(familyFieldId.FieldId, out value);
    }
}

/// <summary>
/// Instance snapshot that also holds an optional link to the cache entry of its parent product or
/// instance.
/// </summary>
internal sealed class PreloadedInstanceWithEveryFamily : IInstanceWithEveryFamily, IDataWithInnerEntries
{
    private readonly IDataCacheEntry<IObjectWithEveryFamily>? _parentCacheEntry;

    public PreloadedInstanceWithEveryFamily(
        FamilyPropertyEvaluatedValuesProvider propertiesOfFamilies,
        IDataCacheEntry<IObjectWithEveryFamily>? parentCacheEntry)
    {
        ThrowIf.Argument.IsNull(propertiesOfFamilies);
        _parentCacheEntry = parentCacheEntry;
        FamiliesPropertyValuesProvider = propertiesOfFamilies;
    }

    public IFamilyPropertyValuesProvider FamiliesPropertyValuesProvider { get; }

    /// <summary>
    /// Recomputed on each enumeration by walking all stored values.
    /// </summary>
    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => FamiliesPropertyValuesProvider.SelectPropertyValuesInnerCacheEntries();

    public bool TryGetParentObject([MaybeNullWhen(false)] out IObjectWithEveryFamily parentObject)
    {
        if (_parentCacheEntry == null)
        {
            parentObject = null;
            return false;
        }
        // Delegates to the cache entry, which can still report no data even when an entry exists.
        return _parentCacheEntry.TryGetData(out parentObject);
    }
}

internal static class FamilyPropertyValuesProviderExtensions
{
    /// <summary>
    /// Yields inner cache entries only for values wrapped in ValueWithReferenceObject whose
    /// reference object carries inner entries; plain and null values are skipped. Because this is
    /// an iterator, the null check on the provider runs only when enumeration starts, not when the
    /// method is called.
    /// </summary>
    public static IEnumerable<IDataCacheEntry<object>> SelectPropertyValuesInnerCacheEntries(
        this IFamilyPropertyValuesProvider familiesPropertyValuesProvider)
    {
        ThrowIf.Argument.IsNull(familiesPropertyValuesProvider);
        foreach (var (_, valuesByFieldId) in familiesPropertyValuesProvider.PropertyValues)
        {
            foreach (var (_, value) in valuesByFieldId.Values)
            {
                if (value is ValueWithReferenceObject valueWithReferenceObject &&
                    valueWithReferenceObject.ReferenceObject is IDataWithInnerEntries dataWithInnerEntries)
                {
                    foreach (var innerCacheEntry in dataWithInnerEntries.InnerCacheEntries)
                    {
                        yield return innerCacheEntry;
                    }
                }
            }
        }
    }
}

/// <summary>
/// Product snapshot with no parent; it exposes the same family values and inner cache entries as
/// the instance snapshot.
/// </summary>
internal sealed class PreloadedProductWithEveryFamily : IProductWithEveryFamily, IDataWithInnerEntries
{
    public PreloadedProductWithEveryFamily(FamilyPropertyEvaluatedValuesProvider propertiesOfFamilies)
    {
        ThrowIf.Argument.IsNull(propertiesOfFamilies);
        FamiliesPropertyValuesProvider = propertiesOfFamilies;
    }

    public IFamilyPropertyValuesProvider FamiliesPropertyValuesProvider { get; }

    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => FamiliesPropertyValuesProvider.SelectPropertyValuesInnerCacheEntries();

    public bool TryGetParentObject([MaybeNullWhen(false)] out IObjectWithEveryFamily parentObject)
    {
        parentObject = null;
        return false;
    }
}
