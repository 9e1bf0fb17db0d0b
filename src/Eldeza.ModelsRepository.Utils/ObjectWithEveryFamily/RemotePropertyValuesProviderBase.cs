/*
 * Base of the per-family providers. Given one family and a connection adapter, it answers lookups
 * by property data field id and enumerates all properties with their values. The abstract members
 * decide what a value is, an evaluated result or a field id, and how referenced instances and
 * products are wrapped. Subclasses fill them in so that references keep the same flavour. Values
 * are computed on every access and never cached.
 */
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;

[NamingConvention(NamingConvention.NounPhrase)]
internal abstract partial class RemotePropertyValuesProviderBase
    : IPropertyValuesProvider
{
    private readonly IRemoteProductInstanceWithEveryFamilyConnectionAdapter _connectionAdapter;
    private readonly IReadOnlyFamily _family;

    /// <summary>
    /// Called for each single lookup and for every property while Values is enumerated; the result
    /// may be null.
    /// </summary>
    protected abstract object? GetPropertyValueWithPossibleReference(IReadOnlyFamily family,
                                                                     IReadOnlyPropertyInstance property);

    /// <summary>
    /// Builds the object that a reference property points at. The subclass picks the matching
    /// flavour so reference chains stay consistent.
    /// </summary>
    protected abstract bool TryCreateReferenceInstanceWithEveryFamily(IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter,
                                                                      ProductInstanceId productInstanceId,
                                                                      [MaybeNullWhen(false)] out RemoteProductInstanceWithEveryFamily instance);

    protected abstract RemoteProductWithEveryFamily CreateReferenceProductWithEveryFamily(IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter,
                                                                                          IReadOnlyProduct product);

    protected RemotePropertyValuesProviderBase(IReadOnlyFamily family,
                                               IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter)
    {
        Guard.ThrowIf.Argument.IsNull(connectionAdapter, nameof(connectionAdapter));
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));

        _family = family;
        _connectionAdapter = connectionAdapter;
    }

    public bool TryGetValue(DataValueFieldId dataValueFieldId,
                            [MaybeNullWhen(false)] out object? value)
    {
        Guard.ThrowIf.Argument.IsNull(dataValueFieldId, nameof(dataValueFieldId));

        // The containment check comes first, so GetProperty is called only for properties the
        // family has. An unknown id gives false with a null value.
        if (!_family.ContainsProperty(dataValueFieldId))
        {
            value = default;
            return false;
        }

        value = GetPropertyValueWithPossibleReference(_family, _family.GetProperty(dataValueFieldId));

        return true;
    }

    /// <inheritdoc />
    public IEnumerable<KeyValuePair<DataValueFieldId, object?>> Values
        => _family.GetProperties()
                  .Select(property => new KeyValuePair<DataValueFieldId, object?>(property.PropertyDescription.PropertyId,
                                                                                  GetPropertyValueWithPossibleReference(_family, property)));

    /// <summary>
    /// Wraps the field id with a reference to the target instance. If the adapter cannot find that
    /// instance, the reference is null but the field id is still returned.
    /// </summary>
    private ValueWithReferenceObject GetValueWithReferenceProductInstance(InstanceFieldId instanceFieldId,
                                                                          InstanceId referenceInstanceId)
    {
        ReferenceObjectWithEveryFamily? reference = default;
        if (TryCreateReferenceInstanceWithEveryFamily(_connectionAdapter,
                                                      new ProductInstanceId(referenceInstanceId),
                                                      out var instance))
        {
            reference = new ReferenceObjectWithEveryFamily(instance);
        }

        return new ValueWithReferenceObject(instanceFieldId, reference);
    }
}
