/*
 * Chooses the name and number for a converted building from the old buildings or levels it
 * replaces, plus one old entry to take further values from. Select counts the most frequent name,
 * ignoring levels-without-building entries, and the most frequent number. It then picks the old
 * entry that best matches both. Overridden or kept values take priority over the counted ones.
 * FindKeptName and FindKeptNumber return a kept value only when some old entry has exactly that
 * value, so their results can be passed into Select. The chosen entry is exposed through
 * TryGetOldBuildingOrLevelToTakeValuesFrom.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion
{
	/// <summary>
	/// Determines a values of name and number of a converted building
	/// and an old building or level whose values are to be taken by the converted building.
	/// </summary>
	internal sealed class NameNumberAndOldBuildingOrLevelToTakeValuesFrom
	{
		/// <summary>
		/// Null when Select was given an empty list.
		/// </summary>
		private readonly ReplacedOldBuildingOrLevel _oldBuildingOrLevelToTakeValuesFrom;

		private NameNumberAndOldBuildingOrLevelToTakeValuesFrom(
			string name, string number, ReplacedOldBuildingOrLevel oldBuildingOrLevelToTakeValuesFrom)
		{
			Name = name;
			Number = number;
			_oldBuildingOrLevelToTakeValuesFrom = oldBuildingOrLevelToTakeValuesFrom;
		}

		internal string Name { get; }
		internal string Number { get; }

		internal static NameNumberAndOldBuildingOrLevelToTakeValuesFrom Select(
			ReadOnlyList<ReplacedOldBuildingOrLevel> oldBuildingsOrLevels,
			string overriddenOrKeptName, string overriddenOrKeptNumber, string defaultName)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(oldBuildingsOrLevels.IsValid, nameof(oldBuildingsOrLevels));
			Guard.ThrowIf.Argument.IsNull(defaultName, nameof(defaultName));

			string mostFrequentName = SelectMostFrequentName(oldBuildingsOrLevels);
			string mostFrequentNumber = SelectMostFrequentNumber(oldBuildingsOrLevels);

			// An empty list yields no entry; the selector indexes element zero as its last
			// fallback.
			ReplacedOldBuildingOrLevel oldBuildingOrLevelToTakeValuesFrom = oldBuildingsOrLevels.Count > 0 ?
				SelectOldBuildingOrLevelToTakeValuesFrom(oldBuildingsOrLevels, mostFrequentName, mostFrequentNumber) : 
				null;

			// The name falls back from the overridden or kept value to the most frequent name and
			// then to defaultName, so it is never null. The number falls back to the most frequent
			// number, which is string.Empty for an empty list.
			return new NameNumberAndOldBuildingOrLevelToTakeValuesFrom(
				overriddenOrKeptName ?? mostFrequentName ?? defaultName,
				overriddenOrKeptNumber ?? mostFrequentNumber,
				oldBuildingOrLevelToTakeValuesFrom);
		}

		internal static string FindKeptName(string keptName, ReadOnlyList<ReplacedOldBuildingOrLevel> oldBuildingsOrLevels)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(oldBuildingsOrLevels.IsValid, nameof(oldBuildingsOrLevels));

			// A null kept value returns null, so Select falls back to the counted value.
			if (keptName == null)
				return null;

			foreach (ReplacedOldBuildingOrLevel oldBuildingOrLevel in oldBuildingsOrLevels)
			{
				// Levels-without-building entries are skipped for names, matching
				// SelectMostFrequentName; numbers are not filtered.
				if (
					!oldBuildingOrLevel.IsLevelsWithoutBuilding &&
					string.Equals(oldBuildingOrLevel.Name, keptName, StringComparison.Ordinal))
				{
					return keptName;
				}
			}

			return null;
		}

		internal static string FindKeptNumber(string keptNumber, ReadOnlyList<ReplacedOldBuildingOrLevel> oldBuildingsOrLevels)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(oldBuildingsOrLevels.IsValid, nameof(oldBuildingsOrLevels));

			if (keptNumber == null)
				return null;

			foreach (ReplacedOldBuildingOrLevel oldBuildingOrLevel in oldBuildingsOrLevels)
			{
				if (string.Equals(oldBuildingOrLevel.Number, keptNumber, StringComparison.Ordinal))
					return keptNumber;
			}

			return null;
		}

		internal bool TryGetOldBuildingOrLevelToTakeValuesFrom(
			[MaybeNullWhen(false)] out ReplacedOldBuildingOrLevel oldBuildingOrLevelToTakeValuesFrom)
		{
			oldBuildingOrLevelToTakeValuesFrom = _oldBuildingOrLevelToTakeValuesFrom;

			return oldBuildingOrLevelToTakeValuesFrom != null;
		}

		private static string SelectMostFrequentName(ReadOnlyList<ReplacedOldBuildingOrLevel> oldBuildingsOrLevels)
		{
			// The first pass counts names. The second pass walks the list in order and keeps a
			// name only when its count is strictly higher, so ties go to the earliest listed name.
			// For example, with B, A, A, B: B is taken with 2, A's 2 is not greater, and the
			// result is B.
			Dictionary<string, int> nameToFrequency = new(
				oldBuildingsOrLevels.Count, StringComparer.Ordinal);

			foreach (ReplacedOldBuildingOrLevel oldBuildingOrLevel in oldBuildingsOrLevels)
			{
				if (!oldBuildingOrLevel.IsLevelsWithoutBuilding)
					nameToFrequency[oldBuildingOrLevel.Name] = nameToFrequency.GetValueOrDefault(oldBuildingOrLevel.Name) + 1;
			}

			string mostFrequentName = null;
			int mostFrequency = 0;

			foreach (ReplacedOldBuildingOrLevel oldBuildingOrLevel in oldBuildingsOrLevels)
			{
				if (oldBuildingOrLevel.IsLevelsWithoutBuilding)
					continue;

				int frequency = nameToFrequency[oldBuildingOrLevel.Name];

				if (frequency > mostFrequency)
				{
					mostFrequentName = oldBuildingOrLevel.Name;
					mostFrequency = frequency;
				}
			}

			// Null when the list is empty or holds only levels-without-building entries.
			return mostFrequentName;
		}

		private static string SelectMostFrequentNumber(ReadOnlyList<ReplacedOldBuildingOrLevel> oldBuildingsOrLevels)
		{
			Dictionary<string, int> numberToFrequency = new(
				oldBuildingsOrLevels.Count, StringComparer.Ordinal);

			foreach (ReplacedOldBuildingOrLevel oldBuildingOrLevel in oldBuildingsOrLevels)
				numberToFrequency[oldBuildingOrLevel.Number] = numberToFrequency.GetValueOrDefault(oldBuildingOrLevel.Number) + 1;

			// Unlike names, every entry counts here, and ties again go to the earliest listed
			// number.
			string mostFrequentNumber = string.Empty;
			int mostFrequency = 0;

			foreach (ReplacedOldBuildingOrLevel oldBuildingOrLevel in oldBuildingsOrLevels)
			{
				int frequency = numberToFrequency[oldBuildingOrLevel.Number];

				if (frequency > mostFrequency)
				{
					mostFrequentNumber = oldBuildingOrLevel.Number;
					mostFrequency = frequency;
				}
			}

			return mostFrequentNumber;
		}

		private static ReplacedOldBuildingOrLevel SelectOldBuildingOrLevelToTakeValuesFrom(
			ReadOnlyList<ReplacedOldBuildingOrLevel> oldBuildingsOrLevels, string mostFrequentName, string mostFrequentNumber)
		{
			// The first entry matching both the most frequent name and number wins. Otherwise the
			// first entry with that name is used, then the first entry that is not
			// levels-without-building, then element zero.
			ReplacedOldBuildingOrLevel oldBuildingOrLevelWithFrequentName = null;

			foreach (ReplacedOldBuildingOrLevel oldBuildingOrLevel in oldBuildingsOrLevels)
			{
				if (
					!oldBuildingOrLevel.IsLevelsWithoutBuilding &&
					 string.Equals(oldBuildingOrLevel.Name, mostFrequentName, StringComparison.Ordinal))
				{
					if (string.Equals(oldBuildingOrLevel.Number, mostFrequentNumber, StringComparison.Ordinal))
						return oldBuildingOrLevel;

					if (oldBuildingOrLevelWithFrequentName == null)
						oldBuildingOrLevelWithFrequentName = oldBuildingOrLevel;
				}
			}

			return oldBuildingOrLevelWithFrequentName ?? SelectFirstWithInstance(oldBuildingsOrLevels) ?? oldBuildingsOrLevels[0];
		}

		private static ReplacedOldBuildingOrLevel SelectFirstWithInstance(ReadOnlyList<ReplacedOldBuildingOrLevel> oldBuildingsOrLevels)
		{
			foreach (ReplacedOldBuildingOrLevel oldBuildingOrLevel in oldBuildingsOrLevels)
			{
				if (!oldBuildingOrLevel.IsLevelsWithoutBuilding)
					return oldBuildingOrLevel;
			}

			return null;
		}
	}
}
