/*
 * For a product, picks one defining nested insertion for each other product it directly inserts,
 * and registers these on the product in name order. Instances are grouped by the proposed product
 * they resolve to. A single instance is taken as is, while several are ranked: first an instance
 * with a mapped construction, then more buildings landing on same-named host buildings, then more
 * coinciding sibling placements, and last the lower placement and id. Host building placements are
 * grouped once, lazily, and shared across all ranked products.
 */
using Eldeza.Constructions.Commands.OldLevelsConversion;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Guard;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

internal static class DefiningInsertions
{
    internal static void AddToProduct(ProposedProduct product, ReadOnlyDictionary<ProductId, ProposedProduct> productById)
    {
        ThrowIf.Argument.IsNull(product, nameof(product));
        ThrowIf.Argument.IsStructNotInitialized(productById.IsValid, nameof(productById));

        Dictionary<ProposedProduct, List<AnalyzedProductInstance>> nonSelfInsertions = new();
        foreach (AnalyzedProductInstance insertion in product.AnalyzedProduct.DirectInstancesOfAnalyzedProducts)
        {
            // Ids missing from productById and instances of the product inside itself are skipped,
            // so a product never becomes its own defining insertion.
            if (productById.TryGetValue(insertion.Product, out ProposedProduct insertedProduct)
                && (!ReferenceEquals(insertedProduct, product)))
            {
                if (!nonSelfInsertions.TryGetValue(insertedProduct, out List<AnalyzedProductInstance> insertions))
                {
                    insertions = new();
                    nonSelfInsertions.Add(insertedProduct, insertions);
                }
                insertions.Add(insertion);
            }
        }

        List<ProposedProductInsertion> productInsertions = new(nonSelfInsertions.Count);
        // Built for the first inserted product with more than one instance and reused afterwards;
        // it stays null when every inserted product has exactly one instance.
        Dictionary<string, List<TransformationMatrix>> hostBuildingsByNameKey = null;
        foreach ((ProposedProduct insertedProduct, List<AnalyzedProductInstance> insertions) in nonSelfInsertions)
        {
            if (insertions.Count == 1)
            {
                productInsertions.Add(new(insertedProduct, insertions[0]));
            }
            else
            {
                if (hostBuildingsByNameKey is null)
                {
                    hostBuildingsByNameKey = GroupBuildingsByNameKey(product);
                }
                AnalyzedProductInstance definingInsertion = SelectDefiningInsertion(hostBuildingsByNameKey, insertedProduct, insertions);
                productInsertions.Add(new(insertedProduct, definingInsertion));
            }
        }
        // Registration follows the inserted product's NameOrder, not the dictionary's enumeration
        // order.
        productInsertions.Sort((left, right) => left.Product.NameOrder.CompareTo(right.Product.NameOrder));
        foreach (ProposedProductInsertion productInsertion in productInsertions)
        {
            product.AddDefiningNestedInsertion(productInsertion);
        }
    }

    private static AnalyzedProductInstance SelectDefiningInsertion(
        ReadOnlyDictionary<string, List<TransformationMatrix>> hostBuildingsByNameKey, ProposedProduct insertedProduct, ReadOnlyList<AnalyzedProductInstance> insertions)
    {
        // Each inserted building's name key and local placement, computed once and reused for
        // every candidate instance.
        List<(string, TransformationMatrix)> insertedBuildings = new();
        foreach (OldBuildingInstance insertedBuilding in insertedProduct.AnalyzedProduct.Buildings)
        {
            insertedBuildings.Add((ToBuildingNameKey(insertedBuilding.Name), insertedBuilding.Placement));
        }

        int[] coincidingInsertionCounts = CountCoincidingInsertions(insertions);
        // The starting values (unmapped, -1 matches) lose to any real candidate. At i = 0 a mapped
        // instance wins on the first rule, and an unmapped one has at least 0 matches, which beats
        // -1. So the first pass always records insertions[0]'s true metrics.
        AnalyzedProductInstance selectedInsertion = insertions[0];
        bool isSelectedMapped = false;
        int selectedBuildingMatches = -1;
        int selectedFrequency = 0;
        for (int i = 0; i < insertions.Count; i++)
        {
            AnalyzedProductInstance insertion = insertions[i];
            bool isMapped = insertion.TryGetMappedConstruction(out _);
            int buildingMatches = CountBuildingsOnHostBuildings(hostBuildingsByNameKey, insertedBuildings, insertion.Placement);
            int frequency = coincidingInsertionCounts[i];

            // The selection changes only on a strictly better rank, so a full tie keeps the
            // earlier instance.
            if (CompareDefiningPriority(insertion, isMapped, buildingMatches, frequency,
                selectedInsertion, isSelectedMapped, selectedBuildingMatches, selectedFrequency)
                < 0)
            {
                selectedInsertion = insertion;
                isSelectedMapped = isMapped;
                selectedBuildingMatches = buildingMatches;
                selectedFrequency = frequency;
            }
        }
        return selectedInsertion;
    }

    /// <summary>
    /// A negative result means the first instance ranks ahead. Example: an unmapped instance with 3
    /// matches against a mapped one with 0 returns 1, so the mapped one wins; two unmapped
    /// instances with 2 matches each and frequencies 3 and 1 return -1 for the first.
    /// </summary>
    private static int CompareDefiningPriority(AnalyzedProductInstance insertion, bool isMapped, int buildingMatches, int frequency,
        AnalyzedProductInstance otherInsertion, bool isOtherMapped, int otherBuildingMatches, int otherFrequency)
    {
        if (isMapped != isOtherMapped)
        {
            return isMapped ? -1 : 1;
        }
        if (buildingMatches != otherBuildingMatches)
        {
            // The operands are reversed so that the larger count ranks first.
            return otherBuildingMatches.CompareTo(buildingMatches);
        }
        if (frequency != otherFrequency)
        {
            return otherFrequency.CompareTo(frequency);
        }
        return CompareInsertions(insertion, otherInsertion);
    }

    /// <summary>
    /// An instance's frequency counts coinciding placements only within its part from
    /// PlacementParts.Split; instances in different parts never count toward each other. A part
    /// flagged AllCoincide gives every member the part size, for example 3 for a part of three,
    /// without pairwise checks.
    /// </summary>
    private static int[] CountCoincidingInsertions(ReadOnlyList<AnalyzedProductInstance> insertions)
    {
        ConstantList<TransformationMatrix> placements = insertions.ToConstantList(insertion => insertion.Placement);
        int[] frequencies = new int[placements.Count];
        foreach (PlacementParts.Part part in PlacementParts.Split(placements))
        {
            ArraySegment<int> indices = part.PlacementIndices;
            foreach (int index in indices)
            {
                if (part.AllCoincide)
                {
                    frequencies[index] = indices.Count;
                }
                else
                {
                    foreach (int otherIndex in indices)
                    {
                        if (PlacementComparison.Coincide(placements[otherIndex], placements[index]))
                        {
                            frequencies[index]++;
                        }
                    }
                }
            }
        }
        return frequencies;
    }

    /// <summary>
    /// Orders by placement, then by data object id, so instances with equal placements still get a
    /// fixed order.
    /// </summary>
    private static int CompareInsertions(AnalyzedProductInstance insertion, AnalyzedProductInstance otherInsertion)
    {
        int comparison = PlacementComparison.Compare(insertion.Placement, otherInsertion.Placement);
        if (comparison == 0)
        {
            comparison = insertion.Id.DataObjectId.Id.CompareTo(otherInsertion.Id.DataObjectId.Id);
        }
        return comparison;
    }

    private static Dictionary<string, List<TransformationMatrix>> GroupBuildingsByNameKey(ProposedProduct product)
    {
        // All placements sharing a name key are kept, since the host can hold several buildings
        // that map to one key.
        Dictionary<string, List<TransformationMatrix>> hostBuildingsByNameKey = new(StringComparer.Ordinal);
        foreach (OldBuildingInstance building in product.AnalyzedProduct.Buildings)
        {
            string nameKey = ToBuildingNameKey(building.Name);
            if (!hostBuildingsByNameKey.TryGetValue(nameKey, out List<TransformationMatrix> placements))
            {
                placements = new();
                hostBuildingsByNameKey.Add(nameKey, placements);
            }
            placements.Add(building.Placement);
        }
        return hostBuildingsByNameKey;
    }

    /// <summary>
    /// Each inserted building's placement is composed with the instance placement and counted if it
    /// coincides with any host building of the same key. The break counts each building at most
    /// once, so the result lies between 0 and insertedBuildings.Count.
    /// </summary>
    private static int CountBuildingsOnHostBuildings(ReadOnlyDictionary<string, List<TransformationMatrix>> hostBuildingsByNameKey,
        ReadOnlyList<(string nameKey, TransformationMatrix placement)> insertedBuildings, TransformationMatrix insertionPlacement)
    {
        int matches = 0;
        foreach ((string nameKey, TransformationMatrix placement) in insertedBuildings)
        {
            if (hostBuildingsByNameKey.TryGetValue(nameKey, out List<TransformationMatrix> hostPlacements))
            {
                TransformationMatrix absolutePlacement = insertionPlacement * placement;
                foreach (TransformationMatrix hostPlacement in hostPlacements)
                {
                    if (PlacementComparison.Coincide(hostPlacement, absolutePlacement))
                    {
                        matches++;
                        break;
                    }
                }
            }
        }
        return matches;
    }

    /// <summary>
    /// Host and inserted buildings go through this same conversion, so matching compares derived
    /// keys rather than raw names.
    /// </summary>
    private static string ToBuildingNameKey(string buildingName)
    {
        return ConstructionNameKeys.ToNameKey(ReplacedOldBuildingOrLevel.NameOfOldBuilding(buildingName));
    }
}
