/*
 * Protobuf contract for one property value: a description id, a family Guid and a payload that may
 * be null.
 */
using System;
using ProtoBuf;

namespace Eldeza.Api.Model.Serialization.Protobuf.Dto
{
    [ProtoContract]
    sealed class PropertyValueDto
    {
        [ProtoMember(1)]
        public string PropertyDescriptionId { get; set; } = string.Empty;

        [ProtoMember(2)]
        public Guid FamilyId { get; set; }

        [ProtoMember(3)]
        public PropertyValuePayload? Value { get; set; }
    }
}
