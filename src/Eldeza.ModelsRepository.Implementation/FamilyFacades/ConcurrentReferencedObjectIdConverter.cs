/*
 * Converts referenced-object ids between the OneOfReferencedObjectIds union and the serialized
 * value of a predefined family property. The conversion itself is done by a per-property converter
 * taken from the schema. Both directions go through GetPropertyConverter, which first requires the
 * property to be flagged as a referenced object id.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentReferencedObjectIdConverter : IConcurrentReferencedObjectIdConverter
    {
        private readonly IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema _propertyConvertersSchema;

        // ReSharper disable once SuggestBaseTypeForConstructorParam
        public ConcurrentReferencedObjectIdConverter(IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema propertyConvertersSchema)
        {
            Guard.ThrowIf.Argument.IsNull(propertyConvertersSchema, nameof(propertyConvertersSchema));

            _propertyConvertersSchema = propertyConvertersSchema;
        }

        #region IConcurrentReferencedObjectIdConverter Members

        public OneOfReferencedObjectIds FromSerializedValue(IPredefinedFamilyPropertyDescription property, object serializedValue)
        {
            Guard.ThrowIf.Argument.IsNull(property, nameof(property));
            // Both arguments must be non-null. A null serializedValue is rejected instead of being
            // passed on to the converter.
            Guard.ThrowIf.Argument.IsNull(serializedValue, nameof(serializedValue));

            // The converter returns an untyped id, and FromTypedId wraps it back into the union.
            return OneOfReferencedObjectIds.FromTypedId(GetPropertyConverter(property).FromUntypedSerializedValue(serializedValue));
        }

        public object ToSerializedValue(IPredefinedFamilyPropertyDescription property, OneOfReferencedObjectIds referencedObjectId)
        {
            Guard.ThrowIf.Argument.IsNull(property, nameof(property));
            // The union is a struct, so a null check cannot apply. Instead, a default,
            // uninitialized value whose IsValid is false is rejected.
            Guard.ThrowIf.Argument.IsStructNotInitialized(referencedObjectId.IsValid, nameof(referencedObjectId));

            // Both union cases, a product id and a product instance id, are boxed to object, so a
            // single untyped converter call serves either case.
            var typedId = referencedObjectId.GetResultFrom(
                productId => (object)productId,
                productInstanceId => (object)productInstanceId);

            return GetPropertyConverter(property).ToUntypedSerializedValue(typedId);
        }

        #endregion

        private ISerializedAsDifferentTypeFamilyFacadePropertyConverter GetPropertyConverter(IPredefinedFamilyPropertyDescription property)
        {
            // A property not marked as a referenced object id fails here, with its PropertyId in
            // the message, before any converter lookup.
            Guard.ThrowIf.Precondition.Failed(property.IsReferencedObjectId, $"Property {property.PropertyId} is not a referenced object id");
            return _propertyConvertersSchema.GetPropertyConverter(property);
        }
    }
}
