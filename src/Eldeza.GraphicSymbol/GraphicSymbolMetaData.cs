/*
 * Holds the description and category of a symbol, compared by value with case ignored on both.
 */
using System;

namespace Eldeza.GraphicSymbol;

/// <summary>
/// Представляет метаданные условного графического обозначения.
/// </summary>
public sealed class GraphicSymbolMetaData : IEquatable<GraphicSymbolMetaData>
{
	public GraphicSymbolMetaData(string description, string category)
	{
		Guard.ThrowIf.Argument.IsNull(description, nameof(description));
		Guard.ThrowIf.Argument.IsNull(category, nameof(category));

		Description = description;
		Category = category;
	}

	public string Description { get; }

	public string Category { get; }

	/// <summary>
	/// The comparison is ordinal and case-insensitive, so "Motor" and "MOTOR" with equal categories
	/// are equal.
	/// </summary>
	public bool Equals(GraphicSymbolMetaData? other)
	{
		if (other == null)
			return false;
		if (ReferenceEquals(this, other))
			return true;
		return
			string.Equals(Category, other.Category, StringComparison.OrdinalIgnoreCase)
			&& string.Equals(Description, other.Description, StringComparison.OrdinalIgnoreCase);
	}

	public override bool Equals(object? obj)
	{
		return ReferenceEquals(this, obj) || (obj is GraphicSymbolMetaData other && Equals(other));
	}

	public override int GetHashCode()
	{
		// Hashes use the same comparison as Equals, so equal objects land in the same bucket.
		// Multiplication binds tighter than ^, so the result is (description hash × 397) XOR
		// category hash.
		return Description.GetHashCode(StringComparison.OrdinalIgnoreCase) * 397 ^ Category.GetHashCode(StringComparison.OrdinalIgnoreCase);
	}
}
