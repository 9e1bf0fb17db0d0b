/*
 * Groups proposed levels of different owners whose replaced entries' placements are all accepted
 * by the first level's placements. For the group it lazily derives one pooled, sorted list of
 * replaced old buildings or levels, a name, a number and a source entry. TryAdd grows the group
 * and drops the cached choice. Each getter except Levels runs Select first, which rebuilds the
 * cache only after it was cleared.
 */
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.ModelsRepository.BasicData.Constructions;


namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

using Resources = Eldeza.Constructions.ClientLogic.Resources.Strings;

/// <summary>
///   Levels of different owners which coincide in placement and share one choice of name, number
///   and old building or level to take values from.
/// </summary>
internal sealed class CoincidingLevels
{
   internal CoincidingLevels(ProposedConstruction firstLevel)
   {
      Guard.ThrowIf.Argument.IsNull(firstLevel);
      _levels.Add(firstLevel);
      _placements = LevelPlacementMatching.LevelPlacements.Of(firstLevel);
   }


   internal IReadOnlyList<ProposedConstruction> Levels => _levels;


   internal IReadOnlyList<ReplacedOldBuildingOrLevel> ReplacedOldBuildingsOrLevels
   {
      get
      {
         Select();
         return _replacedOldBuildingsOrLevels!;
      }
   }


   internal ReplacedOldBuildingOrLevel OldBuildingOrLevelToTakeValuesFrom
   {
      get
      {
         Select();
         // A failed lookup of the source entry throws as a broken invariant instead of returning
         // null.
         Guard.ThrowIf.Invariant.Failed(_choice!.TryGetOldBuildingOrLevelToTakeValuesFrom(out var value),
            "Coinciding levels replace old levels");
         return value!;
      }
   }


   internal string Name
   {
      get
      {
         Select();
         return _choice!.Name;
      }
   }


   internal string Number
   {
      get
      {
         Select();
         return _choice!.Number;
      }
   }


   internal bool TryAdd(ProposedConstruction level)
   {
      Guard.ThrowIf.Argument.IsNull(level);
      // A group holds at most one level per owner, compared by reference, so a second level of the
      // same owner is refused before placements are checked.
      foreach(var coincidingLevel in _levels)
         if(ReferenceEquals(coincidingLevel.Owner, level.Owner))
            return false;
      var distinctPlacements = new List<LevelPlacement>();
      LevelPlacementMatching.AddDistinctPlacements(level.ReplacedOldBuildingsOrLevels.ToReadOnly(), distinctPlacements);
      // The placements of the new level's replaced entries must be accepted together; if any is
      // refused, the level stays out of the group.
      if(!_placements.TryAcceptAll(distinctPlacements.ToReadOnly()))
         return false;
      _levels.Add(level);
      // The cached selection no longer covers the added level, so the next getter recomputes it.
      ResetChoice();
      return true;
   }


   internal void ResetChoice()
   {
      _replacedOldBuildingsOrLevels = null;
      _choice = null;
   }


   private void Select()
   {
      // A non-null list marks a valid cache; ResetChoice clears it together with _choice.
      if(_replacedOldBuildingsOrLevels != null)
         return;
      var oldBuildingsOrLevels = new List<ReplacedOldBuildingOrLevel>();
      foreach(var level in _levels)
         oldBuildingsOrLevels.AddRange(level.ReplacedOldBuildingsOrLevels);
      // The pool is sorted by ReplacedOldBuildingOrLevel.Compare before any name, number or source
      // entry is chosen from it.
      oldBuildingsOrLevels.Sort((left, right) => ReplacedOldBuildingOrLevel.Compare(left, right));
      Guard.ThrowIf.Precondition.Failed(oldBuildingsOrLevels.Count > 0, "Coinciding levels replace old levels");
      string? overriddenName = null;
      string? overriddenNumber = null;
      // The first level in adding order that reports a name wins, and likewise for the number;
      // later levels can still supply whichever of the two is still null.
      foreach(var level in _levels)
      {
         overriddenName ??= level.FindOverriddenOrKeptName(oldBuildingsOrLevels.ToReadOnly());
         overriddenNumber ??= level.FindOverriddenOrKeptNumber(oldBuildingsOrLevels.ToReadOnly());
      }
      _choice = NameNumberAndOldBuildingOrLevelToTakeValuesFrom.Select
      (
         oldBuildingsOrLevels.ToReadOnly(),
         overriddenName,
         overriddenNumber,
         Resources.DefaultLevelName
      );
      _replacedOldBuildingsOrLevels = oldBuildingsOrLevels;
   }


   private readonly List<ProposedConstruction> _levels = [];

   private readonly LevelPlacementMatching.LevelPlacements _placements;
   private List<ReplacedOldBuildingOrLevel>? _replacedOldBuildingsOrLevels;
   private NameNumberAndOldBuildingOrLevelToTakeValuesFrom? _choice;
}
