/*
 * Protobuf contract for one product instance: two SerializationProductId values, an optional
 * serialized level string, and key and other property containers, which start empty instead of
 * null.
 */
using ProtoBuf;

namespace Eldeza.Api.Model.Serialization.Protobuf.Dto
{
    [ProtoContract]
    sealed class ProductInstanceDto
    {
        [ProtoMember(1)]
        public SerializationProductId SerializationProductId { get; set; }

        [ProtoMember(2)]
        public SerializationProductId SystemId { get; set; }

        [ProtoMember(3)]
        public string? LevelSerializedValue { get; set; }

        [ProtoMember(4)]
        public PropertyContainerDto KeyProperties { get; set; } = new PropertyContainerDto();

        [ProtoMember(5)]
        public PropertyContainerDto Properties { get; set; } = new PropertyContainerDto();
    }
}
