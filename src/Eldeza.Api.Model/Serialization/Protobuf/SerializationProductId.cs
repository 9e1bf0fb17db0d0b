/*
 * Wraps an int product identifier and compares, hashes and prints it by that int. The implicit
 * conversions both ways let the int surrogate set up in DtoProtobufSerializer write and read it.
 */
using System;

namespace Eldeza.Api.Model.Serialization.Protobuf
{
    /// <summary>
    /// Serialize the identifier value as Int32 on the wire.
    /// </summary>
    readonly struct SerializationProductId : IEquatable<SerializationProductId>
    {
        /// <summary>
        /// Holds Value 0, the struct default, so it equals new SerializationProductId(0).
        /// </summary>
        public static readonly SerializationProductId None;

        public SerializationProductId(int value)
        {
            Value = value;
        }

        public int Value { get; }

        public bool Equals(SerializationProductId other)
        {
            return Value == other.Value;
        }

        public override bool Equals(object? obj)
        {
            return obj is SerializationProductId value && Equals(value);
        }

        /// <summary>
        /// The hash is the int itself, so id 7 hashes to 7 and prints as "7".
        /// </summary>
        public override int GetHashCode() => Value;

        public override string ToString() => Value.ToString();

        public static bool operator ==(SerializationProductId left, SerializationProductId right) => left.Equals(right);

        public static bool operator !=(SerializationProductId left, SerializationProductId right) => !left.Equals(right);

        public static implicit operator int(SerializationProductId id) => id.Value;

        public static implicit operator SerializationProductId(int value) => new SerializationProductId(value);
    }
}
