/*
 * Wraps a double that is screened by an IsInfinityOrNaN guard and by a check against a configured
 * minimum, giving a dimensionless factor. Every instance is built by the internal constructor, so
 * the sum and product operators re-run both checks on their results. The implicit conversion hands
 * the raw double to any double-typed code. Tolerant comparisons take a separate
 * PositiveScalarEpsilon, whose own constructor rejects tolerances below zero.
 */
using System;

using JetBrains.Annotations;

using Prisarix.Extensions;

using static Prisarix.Common.Guard.ThrowIf;

namespace Prisarix.Common.InternationalSystemOfUnits;
/// <summary>
///     <para>https://en.wikipedia.org/wiki/International_System_of_Units.</para>
///     <para>https://physics.nist.gov/cuu/Units/units.html.</para>
///     <para>https://physics.nist.gov/cuu/Units/outside.html.</para>
///     <para>http://www.bipm.org/en/publications/si-brochure.</para>
/// </summary>
[PublicAPI]
public readonly struct PositiveScalar : IEquatable<PositiveScalar>
{
    #region Constructors

    /// <summary>
    /// The IsInfinityOrNaN call runs before the range check, so the Less comparison against the
    /// minimum never sees an unscreened value. A value that fails the minimum throws
    /// ArgumentOutOfRangeException carrying the rejected value.
    /// </summary>
    internal PositiveScalar(double value)
    {
        Argument.IsInfinityOrNaN(value);

        if (value.Less(InternationalSystemOfUnitsConstants.PositiveScalar.MinValue))
        {
            throw new ArgumentOutOfRangeException(paramName: nameof(value), value, message: null);
        }

        _value = value;
    }

    #endregion

    #region Interface IEquatable

    /// <inheritdoc />
    public bool Equals(PositiveScalar other) => _value.Equals(other._value);

    /// <inheritdoc />
    public override bool Equals(object? obj) => obj is PositiveScalar other && Equals(other);

    #endregion

    #region Overrides

    /// <inheritdoc />
    public override int GetHashCode() => _value.GetHashCode();

    #endregion

    #region Operators

    public static implicit operator double(PositiveScalar scalar) => scalar._value;
    /// <summary>
    /// Results are not clamped: a sum or product outside the allowed range reaches the constructor
    /// and is rejected there.
    /// </summary>
    public static PositiveScalar operator +(PositiveScalar left, PositiveScalar right) => new(left._value + right._value);
    public static PositiveScalar operator *(PositiveScalar left, PositiveScalar right) => new(left._value * right._value);

    #endregion

    #region Members

    /// <summary>
    /// Each tolerant comparison passes the raw epsilon double to the matching Prisarix.Extensions
    /// helper, whereas Equals(PositiveScalar) compares the stored doubles exactly.
    /// </summary>
    [Pure]
    public bool GreaterThan(PositiveScalar other, PositiveScalarEpsilon epsilon) => _value.Greater(other._value, epsilon.Value);

    [Pure]
    public bool GreaterThanOrEqual(PositiveScalar other, PositiveScalarEpsilon epsilon) => _value.GreaterOrEqual(other._value, epsilon.Value);

    [Pure]
    public bool LessThan(PositiveScalar other, PositiveScalarEpsilon epsilon) => _value.Less(other._value, epsilon.Value);

    [Pure]
    public bool LessThanOrEqual(PositiveScalar other, PositiveScalarEpsilon epsilon) => _value.LessOrEqual(other._value, epsilon.Value);

    [Pure]
    public bool Equals(PositiveScalar other, PositiveScalarEpsilon epsilon) => _value.EqualsWithEpsilon(other._value, epsilon.Value);

    #endregion

    #region Data

    private readonly double _value;

    #endregion

    /// <summary>
    /// These statics go through the same constructor, so the configured minimum must itself pass
    /// the range check.
    /// </summary>
    public static readonly PositiveScalar MaxValue = new(InternationalSystemOfUnitsConstants.PositiveScalar.MaxValue);
    public static readonly PositiveScalar MinValue = new(InternationalSystemOfUnitsConstants.PositiveScalar.MinValue);
    public static readonly PositiveScalarEpsilon Epsilon = new(InternationalSystemOfUnitsConstants.PositiveScalar.Epsilon);
}

/// <summary>
/// Tolerance wrapper kept apart from PositiveScalar, so a tolerance is checked only against 0.0
/// rather than the scalar minimum, and it cannot be added to or multiplied with scalars.
/// </summary>
public readonly struct PositiveScalarEpsilon
{
    public PositiveScalarEpsilon(double scalar)
    {
        if (scalar.Less(0.0))
        {
            throw new ArgumentOutOfRangeException(paramName: nameof(scalar), scalar, message: null);
        }

        Value = scalar;
    }

    public double Value { get; }
}
