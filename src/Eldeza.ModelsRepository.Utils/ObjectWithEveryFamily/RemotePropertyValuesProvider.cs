/*
 * Per-family provider that returns evaluated property values. Every property is evaluated. When
 * its description names a referenced object type, the evaluated value and the property's
 * InstanceFieldId go to the base class's GetValueWithReferenceObject. Referenced instances and
 * products are rebuilt in this same evaluated-value flavour.
 */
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
internal sealed class RemotePropertyValuesProvider : RemotePropertyValuesProviderBase
{
    public RemotePropertyValuesProvider(IReadOnlyFamily family,
                                        IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter)
        : base(family, connectionAdapter)
    {
        Guard.ThrowIf.Argument.IsNull(connectionAdapter, nameof(connectionAdapter));
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));
    }

    protected override object? GetPropertyValueWithPossibleReference(IReadOnlyFamily family,
                                                                     IReadOnlyPropertyInstance property)
    {
        Guard.ThrowIf.Argument.IsNull(property, nameof(property));
        Guard.ThrowIf.Argument.IsNull(family, nameof(family));

        // Evaluated before the reference check, so plain and reference properties alike cost one
        // evaluation. The InstanceFieldId is built on every call but used only for reference
        // properties.
        var value = property.Evaluate().Value;
        var instanceFieldId = new InstanceFieldId(family.Id,
                                                  property.FieldId.DataFieldId);

        // Example: a property whose description has no ReferencedObjectType returns the plain
        // evaluated value. One that has a type returns whatever GetValueWithReferenceObject builds
        // from the value, the field id and that type.
        return property.PropertyDescription.ReferencedObjectType.HasValue
                   ? GetValueWithReferenceObject(value, instanceFieldId, property.PropertyDescription.ReferencedObjectType.Value)
                   : value;
    }

    protected override bool TryCreateReferenceInstanceWithEveryFamily(IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter,
                                                                      ProductInstanceId productInstanceId,
                                                                      [MaybeNullWhen(false)] out RemoteProductInstanceWithEveryFamily instance)
    {
        Guard.ThrowIf.Argument.IsNull(connectionAdapter, nameof(connectionAdapter));

        // Uses the public evaluated-value factory, which returns false when the adapter cannot
        // find the referenced instance.
        return RemoteProductInstanceWithEveryFamily.TryCreate(connectionAdapter,
                                                              productInstanceId,
                                                              out instance);
    }

    protected override RemoteProductWithEveryFamily CreateReferenceProductWithEveryFamily(IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter,
                                                                                          IReadOnlyProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(connectionAdapter, nameof(connectionAdapter));

        // A referenced product has no parent and gets a family provider of the evaluated-value
        // flavour.
        return new RemoteProductWithEveryFamily(new RemoteFamilyPropertyValuesProvider(product.AsFamilyComposition(), connectionAdapter));
    }
}
