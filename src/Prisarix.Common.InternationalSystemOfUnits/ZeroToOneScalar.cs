/*
 * Holds a fraction kept within the ZeroToOneScalar bounds of 0 to 1, checked once at construction.
 * The product of two such values stays in range, so the product operator reuses the checked
 * constructor. The implicit conversion to double hands the raw value to ordinary arithmetic, and
 * those results are not checked again. Comparisons mirror the unit structs: exact Equals plus
 * epsilon-taking methods that pass raw values to the Prisarix.Extensions helpers.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.Common.InternationalSystemOfUnits
{
    [PublicAPI]
    public readonly struct ZeroToOneScalar : IEquatable<ZeroToOneScalar>
    {
        public static readonly ZeroToOneScalar MaxValue = new ZeroToOneScalar(InternationalSystemOfUnitsConstants.ZeroToOneScalar.MaxValue);
        public static readonly ZeroToOneScalar MinValue = new ZeroToOneScalar(InternationalSystemOfUnitsConstants.ZeroToOneScalar.MinValue);
        public static readonly ZeroToOneScalar Epsilon = new ZeroToOneScalar(InternationalSystemOfUnitsConstants.ZeroToOneScalar.Epsilon);
        public static readonly ZeroToOneScalar Zero = new ZeroToOneScalar(0);

        private readonly double _value;

        /// <summary>
        /// The constructor is internal, so code outside this assembly gets instances only from the
        /// static fields, from products or from default, which holds 0.
        /// </summary>
        internal ZeroToOneScalar(double value)
        {
            // A value that fails the interval check, such as 1.5, throws
            // ArgumentOutOfRangeException carrying the rejected value.
            if (!value.InInterval(
                InternationalSystemOfUnitsConstants.ZeroToOneScalar.MinValue,
                InternationalSystemOfUnitsConstants.ZeroToOneScalar.MaxValue,
                0
                ))
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
            _value = value;
        }

        /// <summary>
        /// The result is an unchecked double: 0.6 converted and then multiplied by 2 gives 1.2
        /// without any error.
        /// </summary>
        public static implicit operator double(ZeroToOneScalar scalar) => scalar._value;

        /// <summary>
        /// A product of two factors in [0,1] cannot exceed either factor, so the check passes; for
        /// example, 0.5 × 0.4 = 0.2.
        /// </summary>
        public static ZeroToOneScalar operator *(ZeroToOneScalar left, ZeroToOneScalar right)
            => new ZeroToOneScalar(left._value * right._value);

        /// <summary>
        /// The epsilon must itself be a ZeroToOneScalar, so the tolerance is also limited to 0..1.
        /// </summary>
        [Pure]
        public bool GreaterThan(ZeroToOneScalar other, ZeroToOneScalar epsilon)
            => _value.Greater(other._value, epsilon._value);

        [Pure]
        public bool GreaterThanOrEqual(ZeroToOneScalar other, ZeroToOneScalar epsilon)
            => _value.GreaterOrEqual(other._value, epsilon._value);

        [Pure]
        public bool LessThan(ZeroToOneScalar other, ZeroToOneScalar epsilon)
            => _value.Less(other._value, epsilon._value);

        [Pure]
        public bool LessThanOrEqual(ZeroToOneScalar other, ZeroToOneScalar epsilon)
            => _value.LessOrEqual(other._value, epsilon._value);

        [Pure]
        public bool Equals(ZeroToOneScalar other, ZeroToOneScalar epsilon)
            => _value.EqualsWithEpsilon(other._value, epsilon._value);

        /// <summary>
        /// Exact comparison of the raw values, consistent with GetHashCode.
        /// </summary>
        public bool Equals(ZeroToOneScalar other) => _value.Equals(other._value);

        public override bool Equals(object? obj)
        {
            return obj is ZeroToOneScalar scalar && Equals(scalar);
        }

        public override int GetHashCode() => _value.GetHashCode();
    }
}
