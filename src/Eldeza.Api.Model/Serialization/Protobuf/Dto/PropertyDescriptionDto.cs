/*
 * Protobuf contract describing one property: five strings (id, name, category name, clarification
 * and type name) and a list of valid range values. All of them start empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Eldeza.Api.Model.Serialization.Protobuf.Dto
{
    [ProtoContract]
    sealed class PropertyDescriptionDto
    {
        [ProtoMember(1)]
        public string Id { get; set; } = string.Empty;

        [ProtoMember(2)]
        public string Name { get; set; } = string.Empty;

        [ProtoMember(3)]
        public string CategoryName { get; set; } = string.Empty;

        [ProtoMember(4)]
        public string Clarification { get; set; } = string.Empty;

        [ProtoMember(5)]
        public string TypeName { get; set; } = string.Empty;

        [ProtoMember(6)]
        public List<string> RangeValidValues { get; set; } = new List<string>();
    }
}
