using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Eldeza.Api.Model.Serialization.Protobuf.Dto
{
    [ProtoContract]
    sealed class ExchangeModelDto
    {
        /// <summary>
        /// Newest format version supported by this code.
        /// </summary>
        internal const int CurrentFormatVersion = 1;

        /// <summary>
        /// Value indicating that a serialized data stream carries no
        /// explicit <see cref="FormatVersion"/> field.
        /// </summary>
        internal const int UnversionedFormat = 0;

        /// <summary>
        /// Tag numbers define the wire layout, not declaration order, so FormatVersion is tag 4
        /// even though it is declared second. Existing tags must keep their numbers. A stream
        /// without tag 4 reads FormatVersion as 0, which equals UnversionedFormat.
        /// </summary>
        [ProtoMember(1)]
        public Guid ProjectId { get; set; }

        /// <summary>
        /// Serialized data format version (<see cref="UnversionedFormat"/> for backward compatibility).
        /// </summary>
        [ProtoMember(4)]
        public int FormatVersion { get; set; }

        [ProtoMember(2)]
        public List<FamilyDescriptionDto> FamilyDescriptions { get; set; } = new List<FamilyDescriptionDto>();

        [ProtoMember(3)]
        public List<ProductDto> Products { get; set; } = new List<ProductDto>();
    }
}
