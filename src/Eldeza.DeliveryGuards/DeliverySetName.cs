/*
 * Wraps a set name as an identity whose equality, hash code and operators all use ordinal
 * comparison, so it works as a dictionary key and with Contains on an ImmutableArray.
 */
using System;
using System.ComponentModel;

namespace Eldeza.DeliveryGuards
{
    /// <summary>
    /// A set name compared by exact ordinal text, so "EldezaApi" and "eldezaapi" are different
    /// sets.
    /// </summary>
    [Localizable(false)]
    internal sealed class DeliverySetName : IEquatable<DeliverySetName>
    {
        /// <summary>
        /// The value is stored exactly as given, with no trimming or case folding, so "EldezaApi "
        /// with a trailing space is a different set.
        /// </summary>
        public DeliverySetName(string value)
        {
            Value = value;
        }

        public string Value { get; }

        /// <summary>
        /// Goes through object.Equals(object, object), which treats two nulls as equal and
        /// otherwise calls the Equals override below.
        /// </summary>
        public static bool operator ==(DeliverySetName left, DeliverySetName right)
            => Equals(left, right);

        public static bool operator !=(DeliverySetName left, DeliverySetName right)
            => !(left == right);

        public bool Equals(DeliverySetName? other)
            => other is not null && string.Equals(Value, other.Value, StringComparison.Ordinal);

        public override bool Equals(object? obj)
            => obj is DeliverySetName setName && Equals(setName);

        public override int GetHashCode()
            => StringComparer.Ordinal.GetHashCode(Value);

        public override string ToString()
            => Value;
    }
}
