/*
 * Sorts the bound objects of instances about to be copied by the construction each one is bound
 * to. Each pair of construction id and keep flag is judged only once and then cached. The verdict
 * decides what happens to an object: it is dropped when its construction lies in the copied tree,
 * added to a BindingGroupBuilder when the construction is found elsewhere in the source tree, or
 * otherwise recorded as bound to a removed construction. Callers pass instances through
 * TryAnalyzeOwnBinding and AnalyzeNestedBindings, then read the results from BuildBindingGroups
 * and BuildInstancesBoundToRemovedConstructions.
 */
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.CommandHandlers;

/// <summary>
/// Analizuje związania przed skopiowaniem: własne związania oraz związania dzieci i ich rodziców.
/// </summary>
internal sealed class BindingGroups
{
    private readonly IReadOnlyProduct _sourceProduct;
    private readonly CopiedRoots _copiedRoots;
    /// <summary>
    /// Caches the verdict for each key, so every instance bound to the same construction with the
    /// same flag goes to the same builder.
    /// </summary>
    private readonly Dictionary<GroupKey, ConstructionVerdict<BindingGroupBuilder>> _verdictsByGroupKey = new();
    private ConstantList<CloneSourceObject>.Builder _instancesBoundToRemovedConstructions = ConstantList.CreateBuilder<CloneSourceObject>(0);

    internal BindingGroups(IReadOnlyProduct sourceProduct, CopiedRoots copiedRoots)
    {
        Guard.ThrowIf.Argument.IsNull(sourceProduct);
        Guard.ThrowIf.Argument.IsNull(copiedRoots);
        _sourceProduct = sourceProduct;
        _copiedRoots = copiedRoots;
    }

    internal bool TryAnalyzeOwnBinding(IReadOnlyProductInstance objectInstance, bool keepsSourceBindingWhenNotFound, bool hasCurrentConstruction)
    {
        Guard.ThrowIf.Argument.IsNull(objectInstance);
        // Returns false, adding nothing, when the instance carries no binding of its own.
        if (!ConstructionTreeObjects.TryGetConstructionFromBinding(objectInstance, out var constructionId))
        {
            return false;
        }
        // An own binding to a removed construction is kept only if the flag is set and there is no
        // current construction; with flag true and hasCurrentConstruction true, such an object
        // goes to the removed list.
        AddBoundObject(objectInstance.Id, objectInstance, constructionId, keepsSourceBindingWhenNotFound, keepsSourceBindingWhenNotFound && !hasCurrentConstruction);
        return true;
    }

    internal void AnalyzeNestedBindings(IReadOnlyProductInstance topInstance, bool keepsSourceBindingWhenNotFound)
    {
        Guard.ThrowIf.Argument.IsNull(topInstance);
        foreach (var nestedBinding in ConstructionBindings.SelectNestedBindingsWrittenInHost(topInstance))
        {
            // Only nested bindings whose bound instance has no bound owner found in the source
            // product are grouped here.
            if (!ConstructionTreeObjects.TryFindBoundOwner(_sourceProduct, nestedBinding.BoundInstance.Id, out _, out _))
            {
                // For nested bindings the keep flag alone decides whether a binding to a removed
                // construction is kept.
                AddBoundObject(topInstance.Id, nestedBinding.BoundInstance, nestedBinding.ConstructionId, keepsSourceBindingWhenNotFound, keepsSourceBindingWhenNotFound);
            }
        }
    }

    internal ConstantList<ConstructionBindingGroup> BuildBindingGroups()
    {
        // The verdict count is only an upper bound, because verdicts without a group add nothing.
        var groupsBuilder = ConstantList.CreateBuilder<ConstructionBindingGroup>(_verdictsByGroupKey.Count);
        foreach (var verdict in _verdictsByGroupKey.Values)
        {
            if (verdict.TryGetGroup(out var groupBuilder))
            {
                groupsBuilder.Add(groupBuilder.Build());
            }
        }
        return groupsBuilder.MoveToConstant();
    }

    internal ConstantList<CloneSourceObject> BuildInstancesBoundToRemovedConstructions() => _instancesBoundToRemovedConstructions.MoveToConstant();

    /// <summary>
    /// Grupuje związany obiekt pod oceną jego konstrukcji.
    /// </summary>
    private void AddBoundObject(ProductInstanceId sourceId, IReadOnlyProductInstance boundInstance, ProductInstanceId boundConstructionId, bool keepsSourceBindingWhenNotFound, bool keepsBindingToRemovedConstruction)
    {
        var boundConstructionVerdict = GetBoundConstructionVerdict(boundConstructionId, keepsSourceBindingWhenNotFound);
        // Objects bound to a construction inside the copied tree are skipped and appear in no
        // output.
        if (boundConstructionVerdict.IsFoundInCopiedTree)
        {
            return;
        }
        var boundInstanceName = boundInstance.GetProductInstanceName();
        // If the bound instance is the analysed instance itself, it is described as the source;
        // otherwise it is nested in the source.
        var boundObject = boundInstance.Id != sourceId
            ? CloneSourceObject.NestedInSource(sourceId, boundInstance.Id, boundInstanceName)
            : CloneSourceObject.Source(sourceId, boundInstanceName);
        if (boundConstructionVerdict.TryGetGroup(out var groupBuilder))
        {
            groupBuilder.AddBoundObject(boundObject);
        }
        else if (!keepsBindingToRemovedConstruction)
        {
            // Reached when the construction was not found and the binding is not to be kept.
            _instancesBoundToRemovedConstructions.Add(boundObject);
        }
    }

    private ConstructionVerdict<BindingGroupBuilder> GetBoundConstructionVerdict(ProductInstanceId boundConstructionId, bool keepsSourceBindingWhenNotFound)
    {
        // Because the flag is part of the key, one construction used with both flag values yields
        // two separate groups.
        var groupKey = new GroupKey(boundConstructionId, keepsSourceBindingWhenNotFound);
        if (!_verdictsByGroupKey.TryGetValue(groupKey, out var verdict))
        {
            verdict = JudgeBoundConstruction(groupKey);
            _verdictsByGroupKey.Add(groupKey, verdict);
        }
        return verdict;
    }

    private ConstructionVerdict<BindingGroupBuilder> JudgeBoundConstruction(GroupKey groupKey)
    {
        // For a copied root, the only question is whether it still exists in the tree, so no group
        // is ever built for it.
        if (_copiedRoots.Contains(groupKey.BoundConstructionId))
        {
            return ConstructionNavigation.TryGetConstructionInTree(_sourceProduct, groupKey.BoundConstructionId, out _)
                ? ConstructionVerdict<BindingGroupBuilder>.FoundInCopiedTree
                : ConstructionVerdict<BindingGroupBuilder>.NotFoundInCopiedTree;
        }
        // A construction outside the copied roots gets a builder seeded with its product id, path
        // and placement.
        return ConstructionNavigation.TryGetConstructionInTree(_sourceProduct, groupKey.BoundConstructionId, out var boundConstructionInstance, out var sourcePlacement, out var sourceConstructionPath)
            ? ConstructionVerdict<BindingGroupBuilder>.FoundInSourceTree(new BindingGroupBuilder(boundConstructionInstance.Product.Id, sourceConstructionPath, sourcePlacement, groupKey.KeepsSourceBindingWhenNotFound))
            : ConstructionVerdict<BindingGroupBuilder>.NotFoundInSourceTree;
    }

    private readonly record struct GroupKey(ProductInstanceId BoundConstructionId, bool KeepsSourceBindingWhenNotFound);
}
