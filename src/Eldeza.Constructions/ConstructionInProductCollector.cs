/*
 * Subtree visitor that builds a ConstructionInProduct for each visited construction, in visit
 * order. Roots get a path under the roots' owner path (or a new root path) and their own
 * placement. Children are found through parentNumber and combine their parent's accumulated
 * placement and path with their own.
 */
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions;

internal struct ConstructionInProductCollector : IConstructionSubtreeVisitor
{
    private readonly ConstructionPath? _rootsOwnerPath;
    private ConstantList<ConstructionInProduct>.Builder _constructions;

    public ConstructionInProductCollector(ConstructionPath? rootsOwnerPath)
    {
        _rootsOwnerPath = rootsOwnerPath;
        _constructions = ConstantList.CreateBuilder<ConstructionInProduct>(0);
    }

    public void VisitRoot(IReadOnlyProductInstance construction)
    {
        Guard.ThrowIf.Argument.IsNull(construction);

        string dictionaryId = construction.GetProductInstanceName();
        ConstructionPath path = _rootsOwnerPath?.Append(dictionaryId) ?? ConstructionPath.CreateRoot(dictionaryId);

        _constructions.Add(new ConstructionInProduct(construction, construction.GetPlacement(), path));
    }

    public void VisitChild(IReadOnlyProductInstance construction, int parentNumber)
    {
        Guard.ThrowIf.Argument.IsNull(construction);

        // parentNumber indexes the entries added so far, so the parent must be visited first.
        // Placements multiply down the tree: a grandchild ends up as root * child * grandchild.
        ConstructionInProduct parent = _constructions[parentNumber];
        TransformationMatrix placement = parent.Placement * construction.GetPlacement();
        ConstructionPath path = parent.Path.Append(construction.GetProductInstanceName());

        _constructions.Add(new ConstructionInProduct(construction, placement, path));
    }

    internal ConstantList<ConstructionInProduct> MoveToConstant()
    {
        return _constructions.MoveToConstant();
    }
}
