/*
 * Returns a converter for a property whose serialized value type differs from its declared type.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using System;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal interface IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider
{
     ISerializedAsDifferentTypeFamilyFacadePropertyConverter GetConverter( Type serializedValueType, Type propertyType );
}
