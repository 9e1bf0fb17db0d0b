using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Guard;

namespace Eldeza.MeshDecimation;

/// <summary>
/// Represents a graphic element precision range,
/// tells a max possible difference of 2 points of the same graphic element
/// that are close to each other.
/// </summary>
public readonly struct PrecisionRange: IEquatable<PrecisionRange>
{
	/// <summary>
	/// A constant that represents the lowest possibly value of the
	/// <see cref="PrecisionRange"/> type.
	/// </summary>
	public static PrecisionRange MinRange { get; } = new PrecisionRange(MinRangeIndex);

	/// <summary>
	/// A constant that represents the greatest possibly value of the
	/// <see cref="PrecisionRange"/> type.
	/// </summary>
	public static PrecisionRange MaxRange { get; } = new PrecisionRange(MaxRangeIndex);

	private const int MinRangeIndex = 0;
	/// <summary>
	/// Gives 25 ranges, 0 to 24; indexes outside this make the constructor throw.
	/// </summary>
	private const int MaxRangeIndex = 24;
	private readonly int _rangeIndex;

	/// <summary>
	/// Initializes a new instance of the <see cref="PrecisionRange"/> struct
	/// based on a given value that determines the internal position of a new precision range
	/// in the sequence of all existing precision ranges.
	/// </summary>
	/// <param name="rangeIndex">A value that determines the internal position
	/// of a new precision range in the sequence of all existing precision ranges.</param>
	private PrecisionRange(int rangeIndex)
	{
		// Add also goes through this check, so shifting past either end throws rather than
		// wrapping.
		ThrowIf.Argument.OutOfRange(rangeIndex, MinRangeIndex, MaxRangeIndex, nameof(rangeIndex));

		_rangeIndex = rangeIndex;
	}

	/// <summary>
	/// Compares the current instance with a specified <see cref="PrecisionRange"/> instance.
	/// </summary>
	/// <param name="other">An instance of the <see cref="PrecisionRange"/> struct to compare with.</param>
	/// <returns>A signed number that indicates the relative order of the compared values.</returns>
	public int CompareTo(PrecisionRange other) => _rangeIndex.CompareTo(other._rangeIndex);

	/// <summary>
	/// Determines what distance this precision range is from other precision range.
	/// </summary>
	/// <param name="other">An instance of the <see cref="PrecisionRange"/> struct to calculate distance with.</param>
	/// <returns>A signed difference of internal indexes of this
	/// precision ranges and of other precision range.
	/// It indicates how many times precision of this precision range is weaker than precision of other precision range.</returns>
	public int DiffTo(PrecisionRange other) => _rangeIndex - other._rangeIndex;

	/// <summary>
	/// Calculates the precision range that differs from this one by a certain value.
	/// </summary>
	/// <param name="shift">A value to be added to the internal representation of
	/// this precision range.</param>
	/// <returns>A new <see cref="PrecisionRange"/> instance.</returns>
	public PrecisionRange Add(int shift) => new(_rangeIndex + shift);

	/// <summary>
	/// Converts the value of the current instance to its equivalent string representation.
	/// </summary>
	/// <returns>A string that represents the current  <see cref="PrecisionRange"/> instance.</returns>
	public override string ToString() => _rangeIndex.ToString(CultureInfo.InvariantCulture);

	/// <summary>
	/// Appends formatted representations of the members of the current instance
	/// to the provided <see cref="StringBuilder"/> object, equivalent to the output of ToString.
	/// </summary>
	/// <param name="builder">An object to which the representations of the members should be appended.</param>
	/// <returns>This implementation always returns <value>false</value>, implying that there are no members to print.</returns>
	private bool PrintMembers(StringBuilder builder) =>
		// A compiler will generate this method in any record,
		// even in a record without additional members.
		// This is because record's invariant is to output a pair of braces
		// even if the record contains no members.
		false;

	/// <summary>
	/// Determines whether specified instances of <see cref="PrecisionRange"/> type are not equal.
	/// </summary>
	/// <param name="left">The first instance to compare.</param>
	/// <param name="right">The second instance to compare.</param>
	/// <returns>true if <paramref name="left"/> and <paramref name="right"/> are not equal; otherwise, false.</returns>
	public static bool operator !=(PrecisionRange left, PrecisionRange right) => !(left == right);

	/// <summary>
	/// Determines whether specified instances of <see cref="PrecisionRange"/> type are equal.
	/// </summary>
	/// <param name="left">The first instance to compare.</param>
	/// <param name="right">The second instance to compare.</param>
	/// <returns>true if <paramref name="left"/> and <paramref name="right"/> are equal; otherwise, false.</returns>
	public static bool operator ==(PrecisionRange left, PrecisionRange right) => left.Equals(right);

	/// <summary>
	/// Returns the hash code for this instance.
	/// </summary>
	/// <returns>A 32-bit signed integer hash code.</returns>
	public override int GetHashCode()
		// A compiler will generate this method in any record.
	{
		return EqualityComparer<int>.Default.GetHashCode(_rangeIndex);
	}

	/// <summary>
	/// Determines whether the specified type is equal to the current one.
	/// </summary>
	/// <param name="obj">Other type instance to compare with the current one.</param>
	/// <returns>true if the value parameter equals the value of the current record; otherwise, false.</returns>
	public override bool Equals(object? obj) =>
		// A compiler will generate this method in any record.
		obj is PrecisionRange rangeId && Equals(rangeId);

	/// <summary>
	/// Determines whether the specified type is equal to the current one.
	/// </summary>
	/// <param name="other">Other type instance to compare with the current one.</param>
	/// <returns>true if the value parameter equals the value of the current record; otherwise, false.</returns>
	public bool Equals(PrecisionRange other) =>
		// A compiler will generate this method in any record.
		EqualityComparer<int>.Default.Equals(_rangeIndex, other._rangeIndex);
}
