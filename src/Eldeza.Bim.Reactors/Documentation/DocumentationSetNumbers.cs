/*
 * Holds all numbers computed for a documentation set. Its equality and hashing compare the
 * dictionaries by content, so two results built separately but holding the same entries count as
 * equal.
 */
using System;
using System.Collections.Generic;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Bim.Reactors.Documentation;

internal readonly record struct DocumentationSetNumbers(int MainSetSheetOrDocumentCount, IReadOnlyDictionary<InstanceId, string> MainSetSheetOrDocumentAutoNumbers, IReadOnlyDictionary<InstanceId, string> StampSheetNumbers, IReadOnlyDictionary<InstanceId, string> WholeSetPageNumbers, IReadOnlyDictionary<InstanceId, string> StampSheetCounts, int WholeSetPageCount)
{
	public bool Equals(DocumentationSetNumbers other)
	{
		return MainSetSheetOrDocumentCount == other.MainSetSheetOrDocumentCount
			&& WholeSetPageCount == other.WholeSetPageCount
			&& AreEqual(MainSetSheetOrDocumentAutoNumbers, other.MainSetSheetOrDocumentAutoNumbers)
			&& AreEqual(StampSheetNumbers, other.StampSheetNumbers)
			&& AreEqual(WholeSetPageNumbers, other.WholeSetPageNumbers)
			&& AreEqual(StampSheetCounts, other.StampSheetCounts);
	}

	public override int GetHashCode()
	{
		return HashCode.Combine(MainSetSheetOrDocumentCount, GetHashCode(MainSetSheetOrDocumentAutoNumbers), GetHashCode(StampSheetNumbers), GetHashCode(WholeSetPageNumbers), GetHashCode(StampSheetCounts), WholeSetPageCount);
	}

	private static bool AreEqual(IReadOnlyDictionary<InstanceId, string> numbers, IReadOnlyDictionary<InstanceId, string> otherNumbers)
	{
		if (numbers.Count != otherNumbers.Count)
			return false;
		// With equal counts and unique keys, finding every key of one dictionary in the other with
		// an ordinally equal value proves that both hold the same entries, whatever their order.
		foreach ((InstanceId id, string number) in numbers)
		{
			if (!otherNumbers.TryGetValue(id, out string? otherNumber) || !string.Equals(number, otherNumber, StringComparison.Ordinal))
				return false;
		}
		return true;
	}

	private static int GetHashCode(IReadOnlyDictionary<InstanceId, string> numbers)
	{
		int result = 0;
		foreach ((InstanceId id, string number) in numbers)
		{
			// XOR makes the result independent of enumeration order, matching AreEqual. For
			// example, {a:"1", b:"2"} and {b:"2", a:"1"} hash alike, and an empty dictionary
			// hashes to 0.
			result ^= HashCode.Combine(id, number);
		}
		return result;
	}
}
