/*
 * Wraps a Guid as an immutable identifier with value equality and ordering. Equality, hashing and
 * ToString all use the wrapped Guid. Every comparison operator goes through one private static
 * CompareTo that also accepts null operands. Empty wraps Guid.Empty.
 */
using System;
using Eldeza.Localization;

namespace Eldeza.ModelsRepository.DataProvider
{
    public sealed class FamilyFacadeId : IEquatable<FamilyFacadeId>, IComparable<FamilyFacadeId>
    {
        public static readonly FamilyFacadeId Empty = new FamilyFacadeId(Guid.Empty);

        private readonly Guid _guidId;

        public FamilyFacadeId(Guid facadeId)
        {
            _guidId = facadeId;
        }

        /// <summary>
        /// Conversion back to the raw Guid is explicit and throws on a null reference.
        /// </summary>
        public static explicit operator Guid(FamilyFacadeId facadeId)
        {
            Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));
            return facadeId._guidId;
        }

        public bool Equals(FamilyFacadeId? other)
        {
            return other is not null && _guidId.Equals(other._guidId);
        }

        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (obj is not FamilyFacadeId other)
                return false;

            return Equals(other);
        }

        public override int GetHashCode()
        {
            return _guidId.GetHashCode();
        }

        public override string ToString()
        {
            return _guidId.ToString();
        }

        /// <summary>
        /// This goes through CompareTo rather than Equals so that null operands work: two nulls are
        /// equal, and null never equals an instance.
        /// </summary>
        public static bool operator ==(FamilyFacadeId left, FamilyFacadeId right)
        {
            return CompareTo(left, right) == 0;
        }

        public static bool operator !=(FamilyFacadeId left, FamilyFacadeId right)
        {
            return !(left == right);
        }

        /// <summary>
        /// A null argument compares as smaller than this instance, so the method returns 1 for it.
        /// </summary>
        public int CompareTo(FamilyFacadeId? other)
        {
            return CompareTo(this, other);
        }

        public static bool operator <(FamilyFacadeId left, FamilyFacadeId right)
        {
            return CompareTo(left, right) < 0;
        }

        public static bool operator <=(FamilyFacadeId left, FamilyFacadeId right)
        {
            return CompareTo(left, right) <= 0;
        }

        public static bool operator >(FamilyFacadeId left, FamilyFacadeId right)
        {
            return CompareTo(left, right) > 0;
        }

        public static bool operator >=(FamilyFacadeId left, FamilyFacadeId right)
        {
            return CompareTo(left, right) >= 0;
        }

        /// <summary>
        /// Null sorts before any instance: CompareTo(null, x) is -1 and CompareTo(x, null) is 1.
        /// Two non-null values are ordered by Guid.CompareTo. The reference check comes first, so
        /// null against null returns 0.
        /// </summary>
        private static int CompareTo(FamilyFacadeId? left, FamilyFacadeId? right)
        {
            if (ReferenceEquals(left, right))
                return 0;

            if (left is null)
                return -1;

            if (right is null)
                return 1;

            return left._guidId.CompareTo(right._guidId);
        }
    }
}
