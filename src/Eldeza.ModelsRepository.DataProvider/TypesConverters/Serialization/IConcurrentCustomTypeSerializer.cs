/*
 * Turns a typed object into bytes and turns a DTO typed object back into an object.
 */
using Eldeza.CommonValueObjects;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters.Serialization;

public interface IConcurrentCustomTypeSerializer
{
    byte[] Serialize(TypedObject typedObject);

    object Deserialize(DtoTypedObject dtoTypedObject);
}
