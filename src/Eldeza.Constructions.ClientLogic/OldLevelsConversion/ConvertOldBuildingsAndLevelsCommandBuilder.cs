/*
 * Turns a proposal of products, top constructions, existing constructions and typical levels into
 * one ConvertOldBuildingsAndLevelsCommand. It splits the work into new constructions and additions
 * to existing ones. The constructor first builds three lookup tables from the products and typical
 * levels, and the build methods read them while walking the construction tree. New tops become
 * NewConstruction trees of buildings and levels. Existing constructions get only what the proposal
 * adds to them: new levels, added buildings, replaced old instances and products inserted as their
 * root. Each lookup that the tree walk expects to succeed is checked with an invariant that
 * throws.
 */
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Constructions.Commands.OldLevelsConversion;
using Eldeza.Functional;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

internal sealed class ConvertOldBuildingsAndLevelsCommandBuilder
{
    /// <summary>
    /// Maps a site to the existing root construction that it replaces, placed with the identity
    /// matrix. It is filled before _insertionsByRootConstruction, which reads it.
    /// </summary>
    private readonly Dictionary<ProposedConstruction, ExistingChildConstruction> _replacedRootBySite;
    /// <summary>
    /// Maps a root construction to the products inserted as that root, kept in product order.
    /// </summary>
    private readonly Dictionary<ProposedConstruction, List<InsertionAsRootConstruction>> _insertionsByRootConstruction;
    /// <summary>
    /// One NewTypicalLevel per proposed typical level, so every level that refers to the same
    /// proposed typical level shares one NewTypicalLevel instance.
    /// </summary>
    private readonly Dictionary<ProposedTypicalLevel, NewTypicalLevel> _newTypicalLevelByProposed;

    private ConvertOldBuildingsAndLevelsCommandBuilder(ReadOnlyList<ProposedProduct> products, ReadOnlyList<ProposedTypicalLevel> typicalLevels)
    {
        // The order matters: SelectInsertionsAsRootConstruction looks up the replaced root of a
        // site in this table.
        _replacedRootBySite = SelectReplacedRoots(products);
        _insertionsByRootConstruction = SelectInsertionsAsRootConstruction(products, _replacedRootBySite);
        _newTypicalLevelByProposed = BuildTypicalLevels(typicalLevels);
    }

    internal static ConvertOldBuildingsAndLevelsCommand Build
    (
        ReadOnlyList<ProposedProduct> products,
        ReadOnlyList<ProposedConstruction> tops,
        ReadOnlyList<ProposedConstruction> existingConstructions,
        ReadOnlyList<IReadOnlyList<ProposedConstruction>> insertionsOfRepeatedProducts,
        ProposedConstruction site, SiteLayout? siteLayout,
        ReadOnlyList<ProposedTypicalLevel> typicalLevels
    )
    {
        // Every list argument must be an initialized struct and the site must not be null;
        // siteLayout may be null.
        ThrowIf.Argument.IsStructNotInitialized(products.IsValid, nameof(products));
        ThrowIf.Argument.IsStructNotInitialized(tops.IsValid, nameof(tops));
        ThrowIf.Argument.IsStructNotInitialized(existingConstructions.IsValid, nameof(existingConstructions));
        ThrowIf.Argument.IsStructNotInitialized(insertionsOfRepeatedProducts.IsValid, nameof(insertionsOfRepeatedProducts));
        ThrowIf.Argument.IsNull(site, nameof(site));
        ThrowIf.Argument.IsStructNotInitialized(typicalLevels.IsValid, nameof(typicalLevels));
        var builder = new ConvertOldBuildingsAndLevelsCommandBuilder(products, typicalLevels);
        // New tops are built before existing constructions are supplemented, but the two passes
        // share only the lookup tables built in the constructor.
        var newConstructions = builder.BuildNewTops(tops, site, siteLayout);
        var supplementedExistingConstructions = builder.BuildSupplementedExistingConstructions
        (
            existingConstructions,
            insertionsOfRepeatedProducts
        );
        return new ConvertOldBuildingsAndLevelsCommand(newConstructions, supplementedExistingConstructions);
    }

    private ConstantList<NewConstruction> BuildNewTops
    (
        ReadOnlyList<ProposedConstruction> tops,
        ProposedConstruction site,
        SiteLayout? siteLayout
    )
    {
        // When there is a site layout, the site comes first in the list, followed by the remaining
        // new tops in their input order.
        var builder = ConstantList.CreateBuilder<NewConstruction>(0);
        if (siteLayout is not null)
            builder.Add(BuildSite(site, siteLayout));
        foreach (var top in tops)
        {
            if (top.IsExisting)
                continue;
            // Tops inside the site layout were already built by BuildSite as children of the site,
            // so adding them here would build them a second time.
            if (siteLayout?.ContainsTop(top) is true)
                continue;
            builder.Add(BuildNewTop(top));
        }
        return builder.MoveToConstant();
    }

    private ConstantList<SupplementedExistingConstruction> BuildSupplementedExistingConstructions
    (
        ReadOnlyList<ProposedConstruction> existingConstructions,
        ReadOnlyList<IReadOnlyList<ProposedConstruction>> insertionsOfRepeatedProducts
    )
    {
        // Existing constructions that are insertions of a repeated product take their children
        // from this table instead of from their own levels.
        var newChildrenOfRepeatedProducts = BuildNewChildrenOfRepeatedProducts(insertionsOfRepeatedProducts);
        var builder = ConstantList.CreateBuilder<SupplementedExistingConstruction>(0);
        foreach (var construction in existingConstructions)
        {
            if (!newChildrenOfRepeatedProducts.TryGetValue(construction, out var newChildren))
            {
                var newLevels = BuildNewLevels(construction);
                // The single-element array converts to ReadOnlyList, so this construction adds its
                // own buildings after its own new levels.
                newChildren = AppendAddedBuildings(newLevels, new[] { construction });
            }
            // Existing constructions with nothing to add are left out of the command.
            if (TryBuildSupplementedConstruction(construction, newChildren, out var supplemented))
                builder.Add(supplemented);
        }
        return builder.MoveToConstant();
    }

    private static Dictionary<ProposedTypicalLevel, NewTypicalLevel> BuildTypicalLevels(ReadOnlyList<ProposedTypicalLevel> typicalLevels)
    {
        // Add throws if the same proposed typical level appears twice.
        var dic = new Dictionary<ProposedTypicalLevel, NewTypicalLevel>(typicalLevels.Count);

        foreach (var typicalLevel in typicalLevels)
            dic.Add(typicalLevel, new NewTypicalLevel(typicalLevel.Name));
        return dic;
    }

    private NewConstruction BuildSite(ProposedConstruction site, SiteLayout siteLayout)
    {
        var newChildren = ConstantList.CreateBuilder<NewChildInsertion>(0);
        var existingChildren = ConstantList.CreateBuilder<ExistingChildConstruction>(0);
        // Each top of the layout becomes a child of the site at its layout placement: tops with an
        // existing product are referenced by product id, and all other tops are built as new.
        foreach (var top in siteLayout.Tops.ToReadOnly())
        {
            var placement = siteLayout.GetPlacement(top);
            if (top.TryGetExistingProduct(out var productId))
                existingChildren.Add(new ExistingChildConstruction(productId, placement));
            else
            {
                var newTop = BuildNewTop(top);
                newChildren.Add(new NewChildConstruction(newTop, placement));
            }
        }
        // The site replaces no old instances and takes values from none.
        return new NewConstruction
            (
                site.Kind, site.Name, site.Number, ConstantList<ProductInstanceId>.Empty, Optional<ProductInstanceId>.None,
                newChildren.MoveToConstant(), existingChildren.MoveToConstant(),
                GetInsertionsAsRootConstruction(site)
            );
    }

    private NewConstruction BuildNewTop(ProposedConstruction top)
    {
        if (top.IsNewSite)
            return BuildSiteAroundRoot(top);
        // Any top that is not a new site must be a building; any other kind fails the invariant.
        ThrowIf.Invariant.Failed(top.Kind is ConstructionKind.Building, "A new top construction is a site around a root building or a building");
        return BuildBuilding(top);
    }

    private NewConstruction BuildSiteAroundRoot(ProposedConstruction site)
    {
        //A site around a root construction replaces the root construction and, therefore, necessarily exists.
        ThrowIf.Invariant.Failed(_replacedRootBySite.TryGetValue(site, out var rootConstruction), "A site around a root building replaces the root of a product");
        // A site around a root gets no levels of its own, only the buildings added to it; its
        // single existing child is the replaced root.
        var levels = AppendAddedBuildings(ConstantList<NewChildInsertion>.Empty, new[] { site });
        return new NewConstruction
            (
                site.Kind, site.Name, site.Number, ConstantList<ProductInstanceId>.Empty, Optional<ProductInstanceId>.None,
                levels,
                ConstantList.Create(rootConstruction),
                GetInsertionsAsRootConstruction(site)
            );
    }

    private ConstantList<NewChildInsertion> AppendAddedBuildings
    (
        ConstantList<NewChildInsertion> newLevels,
        ReadOnlyList<ProposedConstruction> parents
    )
    {
        // Counts the added buildings first so that, when there are none, the input list is
        // returned as is without being copied.
        var newBuildings = 0;
        foreach (var parent in parents)
            newBuildings += parent.AddedBuildings.Count;
        if (newBuildings == 0)
            return newLevels;
        // The capacity is exact: with 2 new levels and 3 added buildings it is 5, filled with the
        // levels first and then the buildings in parent order.
        var builder = ConstantList.CreateBuilder<NewChildInsertion>(newLevels.Count + newBuildings);
        foreach (var newLevel in newLevels)
            builder.Add(newLevel);
        foreach (var parent in parents)
            foreach (var building in parent.AddedBuildings.ToReadOnly())
            {
                var newBuilding = BuildBuilding(building);
                // Each added building keeps its placement in the parent it was proposed in.
                builder.Add(new NewChildConstruction(newBuilding, building.PlacementInParent));
            }
        return builder.MoveToConstant();
    }

    /// <summary>
    /// The kind is always Building, whatever the proposal says, and a building never has existing
    /// children.
    /// </summary>
    private NewConstruction BuildBuilding(ProposedConstruction building) =>
        new
        (
            ConstructionKind.Building, building.Name, building.Number,
            SelectReplacedOldInstances(building.ReplacedOldBuildingsOrLevels.ToReadOnly()),
            SelectOldInstanceToTakeValuesFrom(building),
            BuildNewLevels(building), ConstantList<ExistingChildConstruction>.Empty,
            GetInsertionsAsRootConstruction(building)
        );

    private ConstantList<NewChildInsertion> BuildNewLevels(ProposedConstruction owner)
    {
        var builder = ConstantList.CreateBuilder<NewChildInsertion>(0);
        // Levels that already exist are skipped; only new levels are built.
        foreach (var level in owner.OwnedLevels.ToReadOnly())
            if (!level.IsExisting)
                builder.Add(BuildNewLevel(level));
        return builder.MoveToConstant();
    }

    private NewChildInsertion BuildNewLevel(ProposedConstruction level) =>
        BuildLevelInsertion
        (
            level, level.Name, level.Number,
            SelectReplacedOldInstances(level.ReplacedOldBuildingsOrLevels.ToReadOnly()),
            SelectOldInstanceToTakeValuesFrom(level),
            level.PlacementInOwner
        );

    /// <summary>
    /// Chooses the insertion from the level: a level with an existing level product is inserted as
    /// that product, else a level with a typical level is inserted as the shared NewTypicalLevel,
    /// else a plain new level construction without children is built.
    /// </summary>
    private NewChildInsertion BuildLevelInsertion
    (
        ProposedConstruction level,
        string name,
        string number,
        ConstantList<ProductInstanceId> replacedOldInstances,
        Optional<ProductInstanceId> oldInstanceToTakeValuesFrom,
        TransformationMatrix placementInParent
    )
    {
        if (level.ExistingLevelProduct is ExistingLevelProduct existingLevelProduct)
            return new ExistingLevelProductInsertion
            (
                existingLevelProduct.Id, name, number,
                replacedOldInstances,
                oldInstanceToTakeValuesFrom,
                placementInParent
            );
        if (level.TypicalLevel is ProposedTypicalLevel proposedTypicalLevel)
        {
            // Fails when the level refers to a typical level that was not passed to Build.
            ThrowIf.Invariant.Failed(_newTypicalLevelByProposed.TryGetValue(proposedTypicalLevel, out var newTypicalLevel), "A level refers to a typical level of the proposal");
            return new TypicalLevelInsertion
            (
                newTypicalLevel, name, number,
                replacedOldInstances, oldInstanceToTakeValuesFrom,
                placementInParent
            );
        }
        var newConstruction = new NewConstruction
        (
            ConstructionKind.Level, name, number,
            replacedOldInstances, oldInstanceToTakeValuesFrom,
            ConstantList<NewChildInsertion>.Empty, ConstantList<ExistingChildConstruction>.Empty,
            ConstantList<InsertionAsRootConstruction>.Empty
        );
        return new NewChildConstruction(newConstruction, placementInParent);
    }

    private Dictionary<ProposedConstruction, ConstantList<NewChildInsertion>> BuildNewChildrenOfRepeatedProducts
    (
        ReadOnlyList<IReadOnlyList<ProposedConstruction>> insertionsOfRepeatedProducts
    )
    {
        // Every construction of every group becomes a key; Add throws if a construction appears in
        // two groups or twice in one.
        var dic = new Dictionary<ProposedConstruction, ConstantList<NewChildInsertion>>();
        foreach (var insertions in insertionsOfRepeatedProducts)
        {
            // The new levels and added buildings of all insertions of a repeated product are
            // merged into one list.
            var newLevels = BuildNewLevelsOfInsertions(insertions.ToReadOnly());
            var newChildren = AppendAddedBuildings(newLevels, insertions.ToReadOnly());
            // The merged children go to the first insertion only and the other insertions get an
            // empty list, so each new child is built once. An empty group makes insertions[0]
            // throw.
            dic.Add(insertions[0], newChildren);
            for (int i = 1; i < insertions.Count; ++i)
                dic.Add(insertions[i], ConstantList<NewChildInsertion>.Empty);
        }
        return dic;
    }

    private ConstantList<NewChildInsertion> BuildNewLevelsOfInsertions(ReadOnlyList<ProposedConstruction> insertions)
    {
        var builder = ConstantList.CreateBuilder<NewChildInsertion>(0);
        // Remembers which coinciding-level groups are already built, so each group yields one
        // insertion however many insertions own one of its levels.
        var insertedCoincidingLevels = new HashSet<CoincidingLevels>();
        foreach (var insertion in insertions)
            foreach (var level in insertion.OwnedLevels.ToReadOnly())
            {
                if (level.IsExisting)
                    continue;
                // A level that coincides with no other level is built on its own.
                if (level.CoincidingLevels is not CoincidingLevels coincidingLevels)
                    builder.Add(BuildNewLevel(level));
                else
                {
                    // HashSet.Add returns true only for the first level of a group, so the group's
                    // insertion sits where that first level appears.
                    if (insertedCoincidingLevels.Add(coincidingLevels))
                        builder.Add(BuildCoincidingLevelsInsertion(coincidingLevels));
                }
            }
        return builder.MoveToConstant();
    }

    /// <summary>
    /// Builds one level insertion for a whole group of coinciding levels. The first level decides
    /// the kind of insertion through its existing level product or typical level. Name, number and
    /// replaced instances come from the group. Placement comes from the old building or level to
    /// take values from, not from any one level.
    /// </summary>
    private NewChildInsertion BuildCoincidingLevelsInsertion(CoincidingLevels coincidingLevels)
    {
        var oldBuildingOrLevelToTakeValuesFrom = coincidingLevels.OldBuildingOrLevelToTakeValuesFrom;
        return BuildLevelInsertion
        (
            coincidingLevels.Levels[0], coincidingLevels.Name, coincidingLevels.Number,
            SelectReplacedOldInstances(coincidingLevels.ReplacedOldBuildingsOrLevels.ToReadOnly()),
            oldBuildingOrLevelToTakeValuesFrom.TryGetInstance(out var instance) ? instance : Optional<ProductInstanceId>.None,
            oldBuildingOrLevelToTakeValuesFrom.Placement
        );
    }

    private bool TryBuildSupplementedConstruction
    (
        ProposedConstruction existingConstruction,
        ConstantList<NewChildInsertion> newChildren,
        [MaybeNullWhen(false)] out SupplementedExistingConstruction supplementedConstruction
    )
    {
        // The existing construction must have a product id, or the invariant fails.
        ThrowIf.Invariant.Failed(existingConstruction.TryGetExistingProduct(out var productId), "An existing construction has a product");
        var replacedOldInstances = SelectReplacedOldInstances(existingConstruction.ReplacedOldBuildingsOrLevels.ToReadOnly());
        var insertionsAsRootConstruction = GetInsertionsAsRootConstruction(existingConstruction);
        // With no replaced instances, no new children and no product inserted as its root, there
        // is nothing to supplement and false is returned.
        if (replacedOldInstances.Count == 0 && newChildren.Count == 0 && insertionsAsRootConstruction.Count == 0)
        {
            supplementedConstruction = null;
            return false;
        }
        // The insertion of the existing construction in its owner is passed when there is one,
        // otherwise None.
        Optional<ProductInstanceId> existingInsertion = existingConstruction.TryGetExistingInsertion(out var ownerInstance)
            ? ownerInstance : Optional<ProductInstanceId>.None;
        supplementedConstruction = new
        (
            productId, existingInsertion, replacedOldInstances,
            newChildren, insertionsAsRootConstruction
        );
        return true;
    }

    private static ConstantList<ProductInstanceId> SelectReplacedOldInstances(ReadOnlyList<ReplacedOldBuildingOrLevel> oldBuildingsOrLevels)
    {
        // The capacity is an upper bound; old buildings or levels without an instance are dropped
        // from the result.
        var builder = ConstantList.CreateBuilder<ProductInstanceId>(oldBuildingsOrLevels.Count);
        foreach (var oldBuildingOrLevel in oldBuildingsOrLevels)
            if (oldBuildingOrLevel.TryGetInstance(out var productInstanceId))
                builder.Add(productInstanceId);
        return builder.MoveToConstant();
    }

    private static Optional<ProductInstanceId> SelectOldInstanceToTakeValuesFrom(ProposedConstruction construction)
    {
        // Returns None both when there is no old building or level to take values from and when it
        // has no instance.
        if (!construction.TryGetOldBuildingOrLevelToTakeValuesFrom(out var buildingOrLevel)
            || !buildingOrLevel.TryGetInstance(out var instance)
        )
            return Optional<ProductInstanceId>.None;
        return instance;
    }

    /// <summary>
    /// Groups the products that give up their existing root by their root construction. A product
    /// that keeps its existing root, or has no root construction, adds nothing.
    /// </summary>
    private static Dictionary<ProposedConstruction, List<InsertionAsRootConstruction>> SelectInsertionsAsRootConstruction
    (
        ReadOnlyList<ProposedProduct> products,
        ReadOnlyDictionary<ProposedConstruction, ExistingChildConstruction> replacedRootBySite
    )
    {
        var dic = new Dictionary<ProposedConstruction, List<InsertionAsRootConstruction>>();
        foreach (var product in products)
            if (!product.KeepsExistingRoot && product.TryGetRootConstruction(out var rootConstruction))
            {
                if (!dic.TryGetValue(rootConstruction, out var insertions))
                {
                    insertions = new List<InsertionAsRootConstruction>();
                    dic.Add(rootConstruction, insertions);
                }
                // When the existing root is replaced, the insertion also records the product of
                // the replaced root. The indexer throws if SelectReplacedRoots stored no entry for
                // this root construction.
                var insertion = product.IsExistingRootReplaced
                    ? new InsertionAsRootConstruction
                    (
                        product.Id, product.NewRootPlacement,
                        replacedRootBySite[rootConstruction].ConstructionProduct
                    )
                    : new InsertionAsRootConstruction(product.Id, product.NewRootPlacement);
                insertions.Add(insertion);
            }
        return dic;
    }

    /// <summary>
    /// Keys each entry by the parent of the replaced root construction, which the code treats as
    /// non-null. Only replaced roots with an existing product are kept, and when several products
    /// replace roots under the same parent, the first one wins.
    /// </summary>
    private static Dictionary<ProposedConstruction, ExistingChildConstruction> SelectReplacedRoots(ReadOnlyList<ProposedProduct> products)
    {
        var dic = new Dictionary<ProposedConstruction, ExistingChildConstruction>();
        foreach (var product in products)
            if (product.TryGetReplacedRootConstruction(out var construction)
                && construction.TryGetExistingProduct(out var id)
                && !dic.ContainsKey(construction.Parent!)
            )
                dic.Add(construction.Parent!, new ExistingChildConstruction(id, TransformationMatrix.Identity));
        return dic;
    }

    /// <summary>
    /// The stored list is copied into a constant list on each call; constructions that are no
    /// product's root get an empty list.
    /// </summary>
    private ConstantList<InsertionAsRootConstruction> GetInsertionsAsRootConstruction(ProposedConstruction construction)
        => _insertionsByRootConstruction.TryGetValue(construction, out var insertions)
            ? insertions.ToConstantList()
            : ConstantList<InsertionAsRootConstruction>.Empty;
}
