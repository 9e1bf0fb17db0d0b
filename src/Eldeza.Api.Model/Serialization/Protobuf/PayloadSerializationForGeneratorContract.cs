/*
 * Null-checks its arguments and forwards each call to DtoProtobufSerializer, which does the
 * registration and the byte conversion.
 */
using System;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model.Serialization.Protobuf
{
    /// <summary>
    /// Entry points for registering, serializing and deserializing payload DTOs
    /// with the protobuf serializer.
    /// </summary>
    static class PayloadSerializationForGeneratorContract
    {
        /// <summary>
        /// Registers a type ahead of use. Serialize and Deserialize also register dtoType on each
        /// call, so calling this first is optional.
        /// </summary>
        internal static void RegisterType(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            DtoProtobufSerializer.EnsureRegistered(type);
        }

        internal static byte[] Serialize(object dtoValue, Type dtoType)
        {
            Guard.ThrowIf.Argument.IsNull(dtoType, nameof(dtoType));
            Guard.ThrowIf.Argument.IsNull(dtoValue, nameof(dtoValue));

            return DtoProtobufSerializer.Serialize(dtoValue, dtoType);
        }

        /// <summary>
        /// Expects bytes produced by Serialize with the same dtoType, since both sides use the same
        /// length prefix and field number.
        /// </summary>
        internal static object Deserialize(byte[] bytes, Type dtoType)
        {
            Guard.ThrowIf.Argument.IsNull(dtoType, nameof(dtoType));
            Guard.ThrowIf.Argument.IsNull(bytes, nameof(bytes));

            return DtoProtobufSerializer.Deserialize(bytes, dtoType);
        }
    }
}
