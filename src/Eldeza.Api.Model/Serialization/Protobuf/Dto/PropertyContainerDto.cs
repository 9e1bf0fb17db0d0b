/*
 * Protobuf contract holding a list of property values, which is empty rather than null by default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Eldeza.Api.Model.Serialization.Protobuf.Dto
{
    [ProtoContract]
    sealed class PropertyContainerDto
    {
        [ProtoMember(1)]
        public List<PropertyValueDto> Values { get; set; } = new List<PropertyValueDto>();
    }
}
