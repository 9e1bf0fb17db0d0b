/*
 * Protobuf contract for a family description with a Guid Id, a Name and its property descriptions
 * as fields 1 to 3. The name and the list start empty, not null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Eldeza.Api.Model.Serialization.Protobuf.Dto
{
    [ProtoContract]
    sealed class FamilyDescriptionDto
    {
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; } = string.Empty;

        [ProtoMember(3)]
        public List<PropertyDescriptionDto> PropertyDescriptions { get; set; } = new List<PropertyDescriptionDto>();
    }
}
