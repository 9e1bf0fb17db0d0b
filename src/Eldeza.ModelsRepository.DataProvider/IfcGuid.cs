/*
 * Wraps a Guid as an IFC identifier with value equality. An instance can come from a product's
 * model id, from a product instance id through a converter, from a fresh random Guid, or from a
 * Base64 string. Base64 conversion in both directions is delegated to Base64IfcGuidConverter. The
 * small HashHelpers class mixes two hash codes.
 */
using System;

namespace Eldeza.ModelsRepository.DataProvider
{
    public readonly struct IfcGuid : IEquatable<IfcGuid>
    {
        public static readonly IfcGuid Empty = new(Guid.Empty);

        internal Guid Value { get; }

        internal IfcGuid(Guid value)
        {
            Value = value;
        }

        /// <summary>
        /// Only the model id is used, so any two product ids with the same model id yield equal
        /// IfcGuids.
        /// </summary>
        public static IfcGuid CreateFromProductId(in ProductId productId)
        {
            return new IfcGuid(productId.ModelId.ToGuid());
        }

        public static IfcGuid CreateFromInstanceId(in ProductInstanceId productInstanceId)
        {
            return new IfcGuid(InstanceIdToGuidDeterministicConverter.ConvertToGuid(in productInstanceId));
        }

        public static IfcGuid NewIfcGuid()
        {
            return new IfcGuid(Guid.NewGuid());
        }

        /// <summary>
        /// A null string throws instead of returning false. Any other input is judged by
        /// Base64IfcGuidConverter, which also sets the out value.
        /// </summary>
        public static bool TryCreateFromBase64String(string base64String, out IfcGuid ifcGuid)
        {
            Guard.ThrowIf.Argument.IsNull(base64String, nameof(base64String));
            return Base64IfcGuidConverter.TryConvertToIfcGuid(base64String, out ifcGuid);
        }

        public string ToBase64String()
        {
            return Base64IfcGuidConverter.ConvertFromIfcGuid(this);
        }

        public bool Equals(IfcGuid other)
        {
            return Value.Equals(other.Value);
        }

        public override bool Equals(object? obj)
        {
            if (obj is IfcGuid)
            {
                var other = (IfcGuid)obj;
                return Equals(other);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        public static bool operator ==(IfcGuid left, IfcGuid right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(IfcGuid left, IfcGuid right)
        {
            return !left.Equals(right);
        }
    }

    internal static class HashHelpers
    {
        public static int Combine(int h1, int h2)
        {
            // Because + binds tighter than ^, h1 is rotated left by 5 bits and h1 is added before
            // the XOR with h2. For example, h1 = 1 and h2 = 0 give 32 + 1 = 33.
            return ((h1 << 5) | (int)((uint)h1 >> 27)) + h1 ^ h2;
        }
    }
}
