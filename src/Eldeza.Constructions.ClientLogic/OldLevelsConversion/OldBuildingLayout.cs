/*
 * Assigns old buildings and levels to construction tops, taking them only from products that have
 * no existing root and no root insertion error. Each is placed into an existing or newly created
 * building, and only where the move adds no placement conflict. Place first buckets existing root
 * constructions and old objects by name key, so that both lists share one index per key. It then
 * groups the old objects and places each group against the candidate buildings at the same index.
 * Each attempt adds old objects to a building for a trial and re-resolves the placements of the
 * affected products. The change is kept only when no new conflict appears. New buildings join both
 * the tops list and the candidates list, so later objects under the same key can reuse them.
 */
namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using ReadOnly = Prisarix.Collections.WriteProtected.ReadOnly.List;

internal sealed class OldBuildingLayout
{
  private readonly ConstantList<ProposedProduct> _products;
  private readonly List<ProposedConstruction> _tops;
  /// <summary>
  /// Maps a name key, compared ordinally, to the index used in both lists below.
  /// </summary>
  private readonly Dictionary<string, int> _nameKeyIndexByNameKey = new Dictionary<string, int>(StringComparer.Ordinal);
  /// <summary>
  /// Kept the same length as the old-building list by AddNameKey, so one index selects matching
  /// candidates and old objects.
  /// </summary>
  private readonly List<List<ProposedConstruction>> _candidatesByNameKeyIndex = new List<List<ProposedConstruction>>();
  private readonly List<List<ReplacedOldBuildingOrLevel>> _oldBuildingsByNameKeyIndex = new List<List<ReplacedOldBuildingOrLevel>>();
  /// <summary>
  /// Resolved placements are cached per top and resolved on first use. They are updated through
  /// Accept after each successful trial, so later trials compare against the committed state.
  /// </summary>
  private readonly Dictionary<ProposedConstruction, ProductPlacements> _placementsByTop = new Dictionary<ProposedConstruction, ProductPlacements>();

  private OldBuildingLayout(ConstantList<ProposedProduct> products, List<ProposedConstruction> tops)
  {
    _products = products;
    _tops = tops;
  }

  internal static void Place(ConstantList<ProposedProduct> products, ReadOnly.ReadOnlyList<ProposedConstruction> existingConstructions, List<ProposedConstruction> tops)
  {
    Guard.ThrowIf.Argument.IsStructNotInitialized(products.IsValid, nameof(products));
    Guard.ThrowIf.Argument.IsStructNotInitialized(existingConstructions.IsValid, nameof(existingConstructions));
    Guard.ThrowIf.Argument.IsNull(tops, nameof(tops));
    OldBuildingLayout value = new OldBuildingLayout(products, tops);
    // Existing buildings are added first, so they come before any new building in each candidate
    // list and are tried first.
    value.AddExistingBuildings(existingConstructions);
    value.AddOldBuildings();
    // The group lists are indexed by name key index, which is why each one is paired with the
    // candidate list at the same index.
    List<List<OldBuildingGroup>> groups = OldBuildingGrouping.Group(products, ReadOnly.ReadOnlyListStatic.ToReadOnly<IReadOnlyList<ReplacedOldBuildingOrLevel>>(value._oldBuildingsByNameKeyIndex));
    for (int nameKeyIndex = 0; nameKeyIndex < groups.Count; nameKeyIndex++)
    {
      foreach (OldBuildingGroup group in groups[nameKeyIndex])
        value.PlaceGroup(group, value._candidatesByNameKeyIndex[nameKeyIndex]);
    }
  }

  private void AddExistingBuildings(ReadOnly.ReadOnlyList<ProposedConstruction> existingConstructions)
  {
    foreach (ProposedConstruction construction in existingConstructions)
    {
      // Only root constructions inside product trees can receive old objects.
      if (construction.Role != ConstructionRole.ConstructionRoot || construction.IsOutsideProductTrees)
        continue;
      int nameKeyIndex = SelectNameKeyIndex(ConstructionNameKeys.ToNameKey(construction.Name));
      _candidatesByNameKeyIndex[nameKeyIndex].Add(construction);
    }
  }

  private void AddOldBuildings()
  {
    // Levels without a building share one extra bin, created lazily. No name key maps to it, so
    // its candidate list starts empty and holds only buildings created for that bin.
    int noBuildingBinIndex = -1;
    foreach (ProposedProduct product in _products)
    {
      // Products that already have a root or failed root insertion contribute no old objects.
      if (product.HasExistingRoot || product.HasRootConstructionInsertionError)
        continue;
      foreach (ReplacedOldBuildingOrLevel oldObject in ReadOnly.ReadOnlyListStatic.ToReadOnly(product.OldBuildings))
      {
        if (!oldObject.IsLevelsWithoutBuilding)
        {
          int nameKeyIndex = SelectNameKeyIndex(ConstructionNameKeys.ToNameKey(oldObject.Name));
          _oldBuildingsByNameKeyIndex[nameKeyIndex].Add(oldObject);
          continue;
        }
        if (noBuildingBinIndex < 0)
          noBuildingBinIndex = AddNameKey();
        _oldBuildingsByNameKeyIndex[noBuildingBinIndex].Add(oldObject);
      }
    }
  }

  /// <summary>
  /// Returns the existing index for the key, or allocates a new slot in both lists and records it.
  /// </summary>
  private int SelectNameKeyIndex(string nameKey)
  {
    if (!_nameKeyIndexByNameKey.TryGetValue(nameKey, out int index))
    {
      index = AddNameKey();
      _nameKeyIndexByNameKey.Add(nameKey, index);
    }
    return index;
  }

  private int AddNameKey()
  {
    _candidatesByNameKeyIndex.Add(new List<ProposedConstruction>());
    _oldBuildingsByNameKeyIndex.Add(new List<ReplacedOldBuildingOrLevel>());
    // Both lists grow together, so the last index of either is the new slot.
    return _oldBuildingsByNameKeyIndex.Count - 1;
  }

  private void PlaceGroup(OldBuildingGroup group, List<ProposedConstruction> candidates)
  {
    // A group without internal conflicts is placed as a whole. Otherwise each member is placed on
    // its own.
    if (!group.HasInternalConflicts)
    {
      HashSet<ProposedConstruction>? conflictingBuildings = SelectConflictingNewBuildings(group);
      PlaceOldBuildings(ReadOnly.ReadOnlyListStatic.ToReadOnly(group.OldBuildings), candidates, conflictingBuildings);
      return;
    }
    foreach (ReplacedOldBuildingOrLevel oldBuilding in ReadOnly.ReadOnlyListStatic.ToReadOnly(group.OldBuildings))
      PlaceSingleOldBuilding(oldBuilding, candidates);
  }

  /// <summary>
  /// Returns null when there are no conflicting products. A non-null set lists the new buildings
  /// that already hold key placements in those products.
  /// </summary>
  private static HashSet<ProposedConstruction>? SelectConflictingNewBuildings(OldBuildingGroup group)
  {
    if (group.KeyPlacementsInConflictingProducts.Count == 0)
      return null;
    HashSet<ProposedConstruction> buildings = new HashSet<ProposedConstruction>();
    foreach (IReadOnlyList<(ReplacedOldBuildingOrLevel OldObject, TransformationMatrix WorldMatrix)> placements in ReadOnly.ReadOnlyListStatic.ToReadOnly(group.KeyPlacementsInConflictingProducts))
    {
      foreach ((ReplacedOldBuildingOrLevel OldObject, _) in ReadOnly.ReadOnlyListStatic.ToReadOnly(placements))
      {
        ProposedConstruction? construction = OldObject.Construction;
        if (construction is not null && !construction.IsExisting)
          buildings.Add(construction);
      }
    }
    return buildings;
  }

  /// <summary>
  /// The whole group is tried on each candidate first. Failing that, the first object founds a new
  /// building, and the rest are tried there together and then one by one. For three objects A, B
  /// and C, A creates building N and B+C is tried in N. If that conflicts, B and C are each tried
  /// in N, and any that still conflicts goes through PlaceSingleOldBuilding.
  /// </summary>
  private void PlaceOldBuildings(ReadOnly.ReadOnlyList<ReplacedOldBuildingOrLevel> oldBuildings, List<ProposedConstruction> candidates, HashSet<ProposedConstruction>? conflictingBuildings)
  {
    if (TryAddToOneOfBuildings(oldBuildings, candidates, conflictingBuildings, out PlacementConflict? firstConflict))
      return;
    // The first conflict, if any, decides whether the new building is created as separated.
    ProposedConstruction? rootBuilding = AddNewBuilding(oldBuildings[0], candidates, firstConflict);
    if (oldBuildings.Count == 1)
      return;
    List<ReplacedOldBuildingOrLevel> otherOldBuildings = new List<ReplacedOldBuildingOrLevel>(oldBuildings.Count - 1);
    for (int oldBuildingIndex = 1; oldBuildingIndex < oldBuildings.Count; oldBuildingIndex++)
      otherOldBuildings.Add(oldBuildings[oldBuildingIndex]);
    List<ProposedProduct> otherAffectedProducts = SelectProductsWithInsertionOwners(otherOldBuildings);
    if (TryAddToBuilding(otherOldBuildings, rootBuilding, otherAffectedProducts, out _))
      return;
    for (int oldBuildingIndex = 1; oldBuildingIndex < oldBuildings.Count; oldBuildingIndex++)
    {
      ReplacedOldBuildingOrLevel oldBuilding = oldBuildings[oldBuildingIndex];
      ReplacedOldBuildingOrLevel[] chunk = new[] { oldBuilding };
      List<ProposedProduct> chunkAffectedProducts = SelectProductsWithInsertionOwners(chunk);
      if (!TryAddToBuilding(chunk, rootBuilding, chunkAffectedProducts, out _))
        PlaceSingleOldBuilding(oldBuilding, candidates);
    }
  }

  private void PlaceSingleOldBuilding(ReplacedOldBuildingOrLevel oldBuilding, List<ProposedConstruction> candidates)
  {
    ReplacedOldBuildingOrLevel[] chunk = new[] { oldBuilding };
    if (!TryAddToOneOfBuildings(chunk, candidates, null, out PlacementConflict? conflict))
      _ = AddNewBuilding(oldBuilding, candidates, conflict);
  }

  private ProposedConstruction AddNewBuilding(ReplacedOldBuildingOrLevel oldBuilding, List<ProposedConstruction> candidates, PlacementConflict? conflict)
  {
    // With a conflict, the building is created as separated, carrying the conflict's description.
    ProposedConstruction building = conflict is null ? ProposedConstruction.NewBuilding() : ProposedConstruction.NewSeparatedBuilding(conflict.Describe());
    building.AddReplacedOldBuildingOrLevel(oldBuilding);
    _tops.Add(building);
    // Adding the building to candidates lets later objects of the same key be tried in it.
    candidates.Add(building);
    return building;
  }

  /// <summary>
  /// Buildings are tried in list order and success stops at the first fit. Once a conflict has been
  /// seen, buildings in the conflicting set are skipped. The first conflict is reported for naming
  /// a separated building, and it is null when the list is empty or every building was skipped.
  /// </summary>
  private bool TryAddToOneOfBuildings(ReadOnly.ReadOnlyList<ReplacedOldBuildingOrLevel> oldBuildings, ReadOnly.ReadOnlyList<ProposedConstruction> buildings, HashSet<ProposedConstruction>? conflictingBuildings, out PlacementConflict? firstConflict)
  {
    firstConflict = null;
    List<ProposedProduct>? affectedProducts = null;
    foreach (ProposedConstruction building in buildings)
    {
      if (firstConflict is not null && conflictingBuildings?.Contains(building) == true)
        continue;
      // Affected products are computed once, and only when at least one building is actually
      // tried.
      affectedProducts ??= SelectProductsWithInsertionOwners(oldBuildings);
      if (TryAddToBuilding(oldBuildings, building, affectedProducts, out PlacementConflict? conflict))
      {
        firstConflict = null;
        return true;
      }
      firstConflict ??= conflict;
    }
    return false;
  }

  private bool TryAddToBuilding(ReadOnly.ReadOnlyList<ReplacedOldBuildingOrLevel> oldBuildings, ProposedConstruction building, ReadOnly.ReadOnlyList<ProposedProduct> affectedProducts, [NotNullWhen(false)] out PlacementConflict? conflict)
  {
    // Base placements for a top are resolved on its first trial and reused afterwards.
    if (!_placementsByTop.TryGetValue(building.Top, out ProductPlacements? basePlacements))
    {
      basePlacements = ProductPlacements.ResolveTop(_products, building.Top);
      _placementsByTop.Add(building.Top, basePlacements);
    }
    foreach (ReplacedOldBuildingOrLevel oldBuilding in oldBuildings)
      building.AddReplacedOldBuildingOrLevel(oldBuilding);
    // Only the affected products are resolved again, on top of the base placements.
    ProductPlacements candidatePlacements = basePlacements.ResolveTopAgain(affectedProducts);
    conflict = candidatePlacements.FindNewConflict(basePlacements, building.Top, new[] { building.Top });
    if (conflict is null)
    {
      // Committing the candidate into the cached base keeps it matching the objects now held by
      // the building.
      basePlacements.Accept(candidatePlacements);
      return true;
    }
    // On conflict the trial additions are removed, leaving the building as it was.
    foreach (ReplacedOldBuildingOrLevel oldBuilding in oldBuildings)
      building.RemoveReplacedOldBuildingOrLevel(oldBuilding);
    return false;
  }

  /// <summary>
  /// Collects the distinct products of the old objects, adds their insertion owners, and sorts the
  /// result by NameOrder.
  /// </summary>
  private static List<ProposedProduct> SelectProductsWithInsertionOwners(ReadOnly.ReadOnlyList<ReplacedOldBuildingOrLevel> oldBuildings)
  {
    List<ProposedProduct> products = new List<ProposedProduct>();
    HashSet<ProposedProduct> seenProducts = new HashSet<ProposedProduct>();
    foreach (ReplacedOldBuildingOrLevel oldBuilding in oldBuildings)
    {
      if (seenProducts.Add(oldBuilding.Product))
        products.Add(oldBuilding.Product);
    }
    // The list grows while it is scanned, so owners of owners are included too. If A is owned by B
    // and B by C, the result holds A, B and C, and the seen set stops any repeat.
    for (int productIndex = 0; productIndex < products.Count; productIndex++)
    {
      ProposedProduct product = products[productIndex];
      foreach (ProposedProduct owner in ReadOnly.ReadOnlyListStatic.ToReadOnly(product.InsertionOwners))
      {
        if (seenProducts.Add(owner))
          products.Add(owner);
      }
    }
    products.Sort((left, right) => left.NameOrder.CompareTo(right.NameOrder));
    return products;
  }
}
