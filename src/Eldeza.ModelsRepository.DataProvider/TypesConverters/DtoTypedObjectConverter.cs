/*
 * Converts TypedObject to a byte payload plus its Type and back, using the injected serializer for
 * both directions. The converter itself keeps no state beside that serializer.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

public sealed class DtoTypedObjectConverter : DtoConverter<TypedObject, DtoTypedObject>
{
    public DtoTypedObjectConverter(IConcurrentCustomTypeSerializer customTypeSerializer)
    {
        Guard.ThrowIf.Argument.IsNull(customTypeSerializer);
        _customTypeSerializer = customTypeSerializer;
    }

    public override DtoTypedObject ToDto(TypedObject objInstance)
    {
        Guard.ThrowIf.Argument.IsNull(objInstance);
        // The bytes and objInstance.Type are stored together, because FromDto needs the type to
        // rebuild the TypedObject.
        return new DtoTypedObject(_customTypeSerializer.Serialize(objInstance), objInstance.Type);
    }

    public override TypedObject FromDto(DtoTypedObject dtoObject)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject);
        // Deserialize receives the whole DTO, so it has the payload and ValueType to work with.
        return new TypedObject(_customTypeSerializer.Deserialize(dtoObject), dtoObject.ValueType);
    }
    
    private readonly IConcurrentCustomTypeSerializer _customTypeSerializer;
}
