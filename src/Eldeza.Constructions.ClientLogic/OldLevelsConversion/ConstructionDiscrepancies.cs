/*
 * Builds the list of discrepancies shown for a proposed construction after old buildings and
 * levels are converted, and answers per-entry questions that use the same comparisons. Select runs
 * each check according to kind and existence. Plan start shifts and other existing levels at the
 * elevation apply to levels, name and number conflicts apply to constructions that are not
 * existing, and a search for levels with the same identification applies to new levels. A typical
 * level with differing options adds one more entry. Checks append to one shared list in that
 * order.
 */
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;


namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

using Resources = Eldeza.Constructions.ClientLogic.Resources.Strings;

/// <summary>
///   Selects discrepancies which a construction shows after conversion of old buildings and levels.
/// </summary>
public static class ConstructionDiscrepancies
{
   public static List<ConstructionDiscrepancy> Select(ProposedConstruction construction)
   {
      Guard.ThrowIf.Argument.IsNull(construction);
      // Six is the most entries the checks can add: plan start, names, numbers, same level
      // elsewhere, other existing levels and typical level.
      var discrepancies = new List<ConstructionDiscrepancy>(capacity: 6);
      if(construction.Kind == ConstructionKind.Level)
         AddPlanStartDiscrepancy(construction, discrepancies);
      if(!construction.IsExisting)
         AddNamesAndNumbersDiscrepancy(construction, discrepancies);
      if(construction.Kind == ConstructionKind.Level && !construction.IsExisting)
         AddSameLevelElsewhereDiscrepancy(construction, discrepancies);
      if(construction.Kind == ConstructionKind.Level)
         AddOtherExistingLevelsDiscrepancy(construction, discrepancies);
      var typicalLevel = construction.TypicalLevel;
      // Only a non-null typical level whose options differ adds an entry, and that entry has an
      // empty title.
      if(typicalLevel is {HasDifferentOptions: true})
         discrepancies.Add(new ConstructionDiscrepancy(string.Empty, Resources.TypicalLevelHasDifferentOptions));
      return discrepancies;
   }


   public static bool OldLevelStartsElsewhereInPlan
   (
      ProposedConstruction            construction,
      ReplacedOldBuildingOrLevel      oldBuildingOrLevel
   )
   {
      Guard.ThrowIf.Argument.IsNull(construction);
      Guard.ThrowIf.Argument.IsNull(oldBuildingOrLevel);
      // Buildings and folders always give false. Levels give true only when the placement after
      // conversion and the old entry's placement start at different plan points.
      return    construction.Kind == ConstructionKind.Level
             && PlacementComparison.StartAtDifferentPointsInPlan
                (
                   construction.PlacementInOwnerAfterConversion,
                   oldBuildingOrLevel.Placement
                );
   }


   public static bool IsMarkedWithOtherName
   (
      ProposedConstruction        construction,
      ReplacedOldBuildingOrLevel  oldBuildingOrLevel
   )
   {
      Guard.ThrowIf.Argument.IsNull(construction);
      Guard.ThrowIf.Argument.IsNull(oldBuildingOrLevel);
      // Existing constructions and levels-without-building entries never count as marked with
      // another name.
      if(construction.IsExisting || oldBuildingOrLevel.IsLevelsWithoutBuilding)
         return false;
      // Names compare by key, so "Level-1" and "level 1" both become "level1" and match. The flag
      // also needs at least two distinct keys among all replaced entries, the same condition that
      // adds the names discrepancy.
      return
            !StringComparer.Ordinal.Equals
            (
               ConstructionNameKeys.ToNameKey(oldBuildingOrLevel.Name),
               ConstructionNameKeys.ToNameKey(construction.Name)
            )
            && SelectNamesWithDistinctKeys(construction).Count > 1;
   }


   public static bool IsMarkedWithOtherNumber
   (
      ProposedConstruction        construction,
      ReplacedOldBuildingOrLevel  oldBuildingOrLevel
   )
   {
      Guard.ThrowIf.Argument.IsNull(construction);
      Guard.ThrowIf.Argument.IsNull(oldBuildingOrLevel);
      // Numbers are checked only for new levels, so existing constructions, buildings and folders
      // give false.
      if(construction.IsExisting || construction.Kind != ConstructionKind.Level)
         return false;
      // Numbers compare ordinally without normalization, so "1" and "01" differ, and at least two
      // distinct numbers must exist among the replaced entries.
      return
            !StringComparer.Ordinal.Equals(oldBuildingOrLevel.Number, construction.Number)
            && SelectDistinctNumbers(construction).Count > 1;
   }


   private static void AddPlanStartDiscrepancy(ProposedConstruction level, List<ConstructionDiscrepancy> discrepancies)
   {
      var placement = level.PlacementInOwnerAfterConversion;
      var levelsWithShiftedStart = new List<ReplacedOldBuildingOrLevel>();
      // Entries of coinciding levels are included, so a shifted start in any level of the group is
      // reported on this level.
      foreach(var oldBuildingOrLevel in level.ReplacedOldBuildingsOrLevelsWithCoincidingLevels.ToReadOnly())
         if(PlacementComparison.StartAtDifferentPointsInPlan(placement, oldBuildingOrLevel.Placement))
            levelsWithShiftedStart.Add(oldBuildingOrLevel);
      if(levelsWithShiftedStart.Count == 0)
         return;
      // Existing levels get a text with the coordinates of the shift; new levels get advice about
      // insertions and separation instead.
      var text = level.IsExisting
                 ? DescribeShiftFromExistingLevel
                   (
                      level,
                      levelsWithShiftedStart.ToReadOnly()
                   )
                 : DescribeShiftInNewLevel(level, levelsWithShiftedStart.ToReadOnly());
      discrepancies.Add(new ConstructionDiscrepancy(Resources.LevelStartShiftedInPlan, text));
   }


   private static string DescribeShiftFromExistingLevel
   (
      ProposedConstruction                      existingLevel,
      ReadOnlyList<ReplacedOldBuildingOrLevel>  oldLevelsStartingElsewhere
   )
   {
      // The first entry's placement is the reference, and same stays true only if every entry
      // starts at that plan point.
      var placement = oldLevelsStartingElsewhere[0].Placement;
      var same = true;
      foreach(var oldLevel in oldLevelsStartingElsewhere)
         same &= !PlacementComparison.StartAtDifferentPointsInPlan(placement, oldLevel.Placement);
      var caption = Resources.QuotedName(CaptionOf(existingLevel));
      // Multiplying by the inverse of the level's placement in its owner expresses the old start
      // relative to the existing level; the X and Y of that translation are reported as the shift.
      var movedPlacement = existingLevel.PlacementInOwner.Inverse() * placement;
      var x = PlanCoordinates.Format(movedPlacement.Translation.X);
      var y = PlanCoordinates.Format(movedPlacement.Translation.Y);
      // A single entry is named together with its product. Several entries sharing one start get
      // one offset, and entries with differing starts get a text without coordinates.
      var text =
         oldLevelsStartingElsewhere.Count == 1
         ? Resources.OldLevelStartShiftedBy
           (
              Resources.QuotedName(ConstructionCaptions.JoinNameAndNumber(oldLevelsStartingElsewhere[0].Name,
                 oldLevelsStartingElsewhere[0].Number)),
              Resources.QuotedName(oldLevelsStartingElsewhere[0].ProductName),
              caption,
              x,
              y
           )
         : same
           ? Resources.OldLevelsStartShiftedBy(DescribeProducts(oldLevelsStartingElsewhere), caption, x, y)
           : Resources.OldLevelsStartShifted(DescribeProducts(oldLevelsStartingElsewhere), caption);
      // Advice to choose a new level is appended only when at least one of the entries can move to
      // a new level.
      return LevelPlacementMatching.CanAnyMoveToNewLevel(oldLevelsStartingElsewhere)
             ? Sentences.Join(text, Resources.ChooseNewLevelIfStartMatters)
             : text;
   }


   private static string DescribeShiftInNewLevel
   (
      ProposedConstruction                      newLevel,
      ReadOnlyList<ReplacedOldBuildingOrLevel>  oldLevelsStartingElsewhere
   )
   {
      // Each flag becomes true if any entry sets it, so one separable entry is enough to add the
      // separation advice.
      var canSeparate = false;
      var otherInsertionIsSame = false;
      foreach(var oldLevel in oldLevelsStartingElsewhere)
      {
         canSeparate |= oldLevel.CanSeparate;
         // Only whether another insertion gives the start matters here; the insertion found is
         // discarded.
         otherInsertionIsSame |= newLevel.TryGetOtherInsertionGivingStart(oldLevel, out _);
      }
      var text = oldLevelsStartingElsewhere.Count == 1
                 ? Resources.MarkedOldLevelStartsElsewhere
                 : Resources.MarkedOldLevelsStartElsewhere;
      var result = otherInsertionIsSame
                   ? Sentences.Join(text, Resources.NewLevelSharedByInsertionsLosesOldStart)
                   : text;
      return !canSeparate ? result : Sentences.Join(result, Resources.SeparateLevelIfStartMatters);
   }


    private static string DescribeProducts(ReadOnlyList<ReplacedOldBuildingOrLevel> oldLevels)
    {
        var products = new List<string>();
        foreach(var oldLevel in oldLevels)
        {
            // Products are deduplicated after quoting and sorted for display, and the singular or
            // plural wording follows the count of distinct products.
            var product = Resources.QuotedName(oldLevel.ProductName);
            if(!products.Contains(product))
                products.Add(product);
        }
        products.Sort(DisplayNameComparer.Instance);
        var productsList = QuotedNameList.JoinQuotedEnumeration((products).ToReadOnly());
        return products.Count == 1 ? Resources.InProduct(productsList) : Resources.InProducts(productsList);
    }


   private static void AddNamesAndNumbersDiscrepancy
   (
      ProposedConstruction        construction,
      List<ConstructionDiscrepancy>  discrepancies
   )
   {
      // Names differ only when their keys differ, and the first spelling seen for a key is the one
      // shown.
      var names = SelectNamesWithDistinctKeys(construction);
      if(names.Count > 1)
      {
         var values = Resources.ValuesInProducts(QuotedNameList.Join(names.ToReadOnly()));
         discrepancies.Add(new ConstructionDiscrepancy(Resources.DifferentNames, values));
      }
      // Buildings and folders get no number check.
      if(construction.Kind != ConstructionKind.Level)
         return;
      var numbers = SelectDistinctNumbers(construction);
      if(numbers.Count > 1)
      {
         var values = Resources.ValuesInProducts(QuotedNameList.Join(numbers.ToReadOnly()));
         discrepancies.Add(new ConstructionDiscrepancy(Resources.DifferentNumbers, values));
      }
   }


   private static void AddSameLevelElsewhereDiscrepancy
   (
      ProposedConstruction construction,
      List<ConstructionDiscrepancy>  discrepancies
   )
   {
      // Without an owner there are no sibling levels to search.
      var owner = construction.Owner;
      if(owner == null)
         return;
      var ownerLevels = SelectLevelsOfOwnerAndOtherInsertions(owner);
      // The search starts from the group's first level, because
      // SelectLevelsOfOwnerAndOtherInsertions also lists each coinciding group only through its
      // first level.
      var sameLevels = new List<ProposedConstruction> {construction.FirstOfCoincidingLevels};
      // sameLevels grows inside the loop, so each level found is later used as a key too. This
      // finds chains: A matches B by number 1, and C with a blank number matches B by name, even
      // when C and A share neither.
      for(int i = 0; i < sameLevels.Count; ++i)
      {
         var sameLevel = sameLevels[i];
         var nameKey = ConstructionNameKeys.ToNameKey(sameLevel.Name);
         var number = sameLevel.Number;
         foreach(var ownerLevel in ownerLevels)
            if(    !sameLevels.Contains(ownerLevel)
                   && IsSameLevel(ownerLevel, nameKey, number)
                   &&   // An existing level placed as a new level starting in the same plane as intended new level
                     !IsExistingLevelWithNewLevelKeepingStart(sameLevel, ownerLevel))
               // To form a set of levels with the same identification
               sameLevels.Add(ownerLevel);
      }
      // Only the starting level was found, so no other level has the same identification.
      if(sameLevels.Count == 1)
         return;
      // Filtering through ownerLevels and ordering by LevelsTreeOrder gives the description tree
      // order instead of discovery order.
      var sortedSameLevels =
         ownerLevels.Where(ownerLevel => sameLevels.Contains(ownerLevel))
                    .OrderBy(ownerLevel => ownerLevel, ProposedConstruction.LevelsTreeOrder)
                    .ToList();
      discrepancies.Add(SameLevelsDescription.Describe(sortedSameLevels.ToReadOnly()));
   }


   private static void AddOtherExistingLevelsDiscrepancy
   (
      ProposedConstruction construction,
      List<ConstructionDiscrepancy>  discrepancies
   )
   {
      var replaced = new List<ReplacedOldBuildingOrLevel>();
      // The helper fills replaced with old entries that other existing levels accept; an empty
      // list means there is nothing to report.
      var otherLevels = LevelPlacementMatching.SelectOtherExistingLevelsAccepting(construction, replaced);
      if(replaced.Count == 0)
         return;
      // Product names are deduplicated here unquoted, unlike in DescribeProducts, and are later
      // joined as alternatives.
      var products = new List<string>();
      foreach(var level in replaced)
         if(!products.Contains(level.ProductName))
            products.Add(level.ProductName);
      products.Sort(DisplayNameComparer.Instance);
      var levelsText = DescribeOtherLevels(construction, otherLevels.ToReadOnly());
      var productsText = QuotedNameList.JoinAlternatives(products.ToReadOnly());
      var text = Resources.OtherLevelsAtElevationToChooseFrom(levelsText, productsText);
      discrepancies.Add(new ConstructionDiscrepancy(string.Empty, text));
   }


   private static string DescribeOtherLevels
   (
      ProposedConstruction               level,
      ReadOnlyList<ProposedConstruction>  otherLevels
   )
   {
      // Bare captions are used when they are enough to tell the levels apart.
      var units = SelectSortedDistinct
                  (
                     otherLevels,
                     otherLevel => Resources.QuotedName(CaptionOf(otherLevel))
                  );
      var itemList = QuotedNameList.JoinQuotedEnumeration(
                                                            (
                                                                  units.Count < otherLevels.Count
                                                                  || units.Contains(Resources.QuotedName(CaptionOf(level)))
                                                               ? SelectSortedDistinct
                                                                 (
                                                                    otherLevels,
                                                                    otherLevel =>
                                                                       Resources.LevelInConstruction
                                                                       (
                                                                          Resources.QuotedName(
                                                                             CaptionOf(otherLevel)),
                                                                          Resources.QuotedName(
                                                                             ConstructionCaptions
                                                                                .JoinParentNameAndNumber(otherLevel))
                                                                       )
                                                                 )
                                                               : units
                                                            ).ToReadOnly()
                                                         );
      return itemList;
   }


   private static string CaptionOf(ProposedConstruction level)
      => ConstructionCaptions.JoinNameAndNumber(level.Name, level.Number);


   /// <summary>
   /// Keeps the first occurrence of each text, using a linear Contains, and then sorts the result
   /// for display.
   /// </summary>
   private static List<string> SelectSortedDistinct
   (
      ReadOnlyList<ProposedConstruction>  levels,
      Func<ProposedConstruction, string>       describe
   )
   {
      var result = new List<string>(levels.Count);
      foreach(var level in levels)
      {
         var text = describe(level);
         if(!result.Contains(text))
            result.Add(text);
      }
      result.Sort(DisplayNameComparer.Instance);
      return result;
   }


   /// <summary>
   /// Each coinciding group enters once through its first level. Levels among the owner's children
   /// that come from another insertion are appended after the owned ones, without duplicates.
   /// </summary>
   private static List<ProposedConstruction> SelectLevelsOfOwnerAndOtherInsertions(ProposedConstruction owner)
   {
      var result = new List<ProposedConstruction>(owner.OwnedLevels.Count);
      foreach(var ownedLevel in owner.OwnedLevels.ToReadOnly())
         if(ownedLevel.CoincidingLevels == null)
            result.Add(ownedLevel);
         else if(!result.Contains(ownedLevel.FirstOfCoincidingLevels))
            result.Add(ownedLevel.FirstOfCoincidingLevels);
      foreach(var child in owner.Children.ToReadOnly())
         if(    child.Kind == ConstructionKind.Level
                && child.IsOfOtherInsertion(owner)
                && !result.Contains(child))
            result.Add(child);
      return result;
   }


   /// <summary>
   /// True for a pair of one existing and one new level at the same elevation and orientation; the
   /// search does not add such a pair as the same level.
   /// </summary>
   private static bool IsExistingLevelWithNewLevelKeepingStart
   (
      ProposedConstruction level,
      ProposedConstruction otherLevel
   )
      => level.IsExisting != otherLevel.IsExisting
         && LevelPlacementMatching.HaveSameElevationAndOrientation(level, otherLevel);


   /// <summary>
   ///   preferably match by number if it is not blank, name otherwise if it is not blank, too
   /// </summary>
   private static bool IsSameLevel(ProposedConstruction otherLevel, string nameKey, string number)
   {
      var otherNumber = otherLevel.Number;
      // When both numbers are non-blank they alone decide, even if the names differ; otherwise a
      // non-empty name key must match, so names made only of spaces and dashes never match.
      if(!string.IsNullOrWhiteSpace(number) && !string.IsNullOrWhiteSpace(otherNumber))
         return StringComparer.Ordinal.Equals(number, otherNumber);
      return nameKey.Length > 0 && StringComparer.Ordinal.Equals(nameKey, ConstructionNameKeys.ToNameKey(otherLevel.Name));
   }


   private static List<string> SelectNamesWithDistinctKeys(ProposedConstruction construction)
   {
      var result = new List<string>();
      var nameKeys = new HashSet<string>(StringComparer.Ordinal);
      // Levels-without-building entries are skipped, so their names never create a names
      // discrepancy.
      foreach(var entry in construction.ReplacedOldBuildingsOrLevelsWithCoincidingLevels.ToReadOnly())
         if(!entry.IsLevelsWithoutBuilding && nameKeys.Add(ConstructionNameKeys.ToNameKey(entry.Name)))
            result.Add(entry.Name);
      return result;
   }


   /// <summary>
   /// Numbers are deduplicated ordinally without trimming, and unlike names they include
   /// levels-without-building entries.
   /// </summary>
   private static List<string> SelectDistinctNumbers(ProposedConstruction construction)
   {
      var result = new List<string>();
      var numbers = new HashSet<string>(StringComparer.Ordinal);
      foreach(var entry in construction.ReplacedOldBuildingsOrLevelsWithCoincidingLevels.ToReadOnly())
         if(numbers.Add(entry.Number))
            result.Add(entry.Number);
      return result;
   }
}
