/*
 * Per-family provider whose values identify fields instead of evaluating them: each property maps
 * to an InstanceFieldId built from the family id and the property's data field id. For a property
 * that references another object, the property is still evaluated to find the target. The id is
 * then paired with a reference built in this same field-id flavour, so whole reference chains stay
 * field-id based.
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
internal sealed class RemotePropertyInstanceFieldIdsProvider : RemotePropertyValuesProviderBase
{
    public RemotePropertyInstanceFieldIdsProvider(IReadOnlyFamily family,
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

        // Ties this provider's family to the property's data field, whatever the property's
        // current value is.
        var value = new InstanceFieldId(family.Id,
                                        property.FieldId.DataFieldId);

        // Non-reference properties are never evaluated here, so reading them costs no evaluation.
        if (!property.PropertyDescription.ReferencedObjectType.HasValue)
        {
            return value;
        }

        // Evaluation is needed only to learn which object the reference points at. The value
        // returned stays the field id, not this evaluated result.
        var propertyValue = property.Evaluate().Value;

        return GetValueWithReferenceObject(propertyValue,
                                           value,
                                           property.PropertyDescription.ReferencedObjectType.Value);
    }

    protected override bool TryCreateReferenceInstanceWithEveryFamily(IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter,
                                                                      ProductInstanceId productInstanceId,
                                                                      [MaybeNullWhen(false)] out RemoteProductInstanceWithEveryFamily instance)
    {
        Guard.ThrowIf.Argument.IsNull(connectionAdapter, nameof(connectionAdapter));

        // Keeps the referenced instance in the same flavour, so its properties also yield field
        // ids.
        return RemoteProductInstanceWithEveryFamily.TryCreateWithInstanceFieldIdProvider(connectionAdapter,
                                                                                         productInstanceId,
                                                                                         out instance);
    }

    protected override RemoteProductWithEveryFamily CreateReferenceProductWithEveryFamily(IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter,
                                                                                          IReadOnlyProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(connectionAdapter, nameof(connectionAdapter));

        // A referenced product is wrapped the same way, with a family provider that yields field
        // ids.
        return new RemoteProductWithEveryFamily(new RemoteFamilyPropertyInstanceFieldIdProvider(product.AsFamilyComposition(), connectionAdapter));
    }
}
