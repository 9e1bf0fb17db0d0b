/*
 * Builds an immutable, duplicate-free, ascending list of FamilyFacadeId custom options. The
 * options come either from a level's replaced old buildings or levels, pooled across its
 * coinciding levels when it has any, or from a product's option list. Both factories collect into
 * a SortedSet and then copy it through Of, so the stored list depends only on which options are
 * present, not on their input order or repeats.
 */
using Eldeza.Constructions.Commands.OldLevelsConversion;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Guard;
using System;
using System.Collections.Generic;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

internal sealed partial class CustomOptionSet : IEquatable<CustomOptionSet>
{
    /// <summary>
    /// Ascending and without duplicates; GetHashCode walks this order, so two sets with the same
    /// options hash alike.
    /// </summary>
    private readonly ConstantList<FamilyFacadeId> _sortedOptions;

    private CustomOptionSet(ConstantList<FamilyFacadeId> sortedOptions)
    {
        _sortedOptions = sortedOptions;
    }

    /// <summary>
    /// When the level has coinciding levels, the options of every level in that group are merged
    /// and the level's own list is not read separately; otherwise only its own replaced old
    /// buildings or levels contribute.
    /// </summary>
    internal static CustomOptionSet OfLevelWithCoincidingLevels(ProposedConstruction level)
    {
        ThrowIf.Argument.IsNull(level, nameof(level));

        SortedSet<FamilyFacadeId> sortedOptions = new();
        CoincidingLevels coincidingLevels = level.CoincidingLevels;
        if (coincidingLevels is not null)
        {
            foreach (ProposedConstruction coincidingLevel in coincidingLevels.Levels.ToReadOnly())
            {
                AddOptions(coincidingLevel.ReplacedOldBuildingsOrLevels.ToReadOnly(), sortedOptions);
            }
        }
        else
        {
            AddOptions(level.ReplacedOldBuildingsOrLevels.ToReadOnly(), sortedOptions);
        }
        return Of(sortedOptions);
    }

    internal static CustomOptionSet OfProduct(ConstantList<FamilyFacadeId> productOptions)
    {
        // A default ConstantList struct is rejected; duplicates in a valid list collapse in the
        // SortedSet.
        ThrowIf.Argument.IsStructNotInitialized(productOptions.IsValid, nameof(productOptions));

        SortedSet<FamilyFacadeId> sortedOptions = new();
        foreach (FamilyFacadeId option in productOptions)
        {
            sortedOptions.Add(option);
        }
        return Of(sortedOptions);
    }

    private static CustomOptionSet Of(SortedSet<FamilyFacadeId> options)
    {
        // SortedSet enumerates in ascending order and the capacity equals its count, so options
        // added as C, A, C become the list [A, C].
        ConstantList<FamilyFacadeId>.Builder sortedOptionsBuilder = ConstantList.CreateBuilder<FamilyFacadeId>(options.Count);
        foreach (FamilyFacadeId option in options)
        {
            sortedOptionsBuilder.Add(option);
        }
        return new CustomOptionSet(sortedOptionsBuilder.MoveToConstant());
    }

    private static void AddOptions(ReadOnlyList<ReplacedOldBuildingOrLevel> oldLevels, SortedSet<FamilyFacadeId> options)
    {
        foreach (ReplacedOldBuildingOrLevel oldLevel in oldLevels)
        {
            foreach (FamilyFacadeId option in oldLevel.CustomOptions)
            {
                options.Add(option);
            }
        }
    }

    public override bool Equals(object obj)
    {
        // Only another CustomOptionSet can compare equal; the check itself is the typed Equals
        // overload.
        return (obj is CustomOptionSet other) && Equals(other);
    }

    public override int GetHashCode()
    {
        HashCode hashCode = new();
        foreach (FamilyFacadeId option in _sortedOptions)
        {
            hashCode.Add(option);
        }
        return hashCode.ToHashCode();
    }
}
