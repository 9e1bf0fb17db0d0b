/*
 * Protobuf contract for one product: its id, kind, optional model id, key and other property
 * containers, included and excluded family description ids, and its instances. Field numbers 1 to
 * 8 fix the wire layout, and the containers and lists start empty instead of null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Eldeza.Api.Model.Serialization.Protobuf.Dto
{
    [ProtoContract]
    sealed class ProductDto
    {
        [ProtoMember(1)]
        public SerializationProductId Id { get; set; }

        [ProtoMember(2)]
        public ProductKind Kind { get; set; }

        [ProtoMember(3)]
        public string? ModelId { get; set; }

        [ProtoMember(4)]
        public PropertyContainerDto KeyProperties { get; set; } = new PropertyContainerDto();

        [ProtoMember(5)]
        public PropertyContainerDto Properties { get; set; } = new PropertyContainerDto();

        [ProtoMember(6)]
        public List<Guid> FamilyDescriptionIds { get; set; } = new List<Guid>();

        [ProtoMember(7)]
        public List<Guid> ExcludedFamilyDescriptionIds { get; set; } = new List<Guid>();

        [ProtoMember(8)]
        public List<ProductInstanceDto> Instances { get; set; } = new List<ProductInstanceDto>();
    }
}
