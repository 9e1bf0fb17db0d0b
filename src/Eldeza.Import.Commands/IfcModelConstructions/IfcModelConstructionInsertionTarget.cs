/*
 * Describes one existing construction where a product may be inserted: its instance id and data,
 * the chain of owners from the root down, its sibling constructions, the construction paths of its
 * subtree and its position in depth-first order. The constructor validates every part before
 * storing it, and the object then exposes the values read-only without further checks.
 */
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.Commands.IfcModelConstructions;

public sealed class IfcModelConstructionInsertionTarget
{
    public IfcModelConstructionInsertionTarget(ProductInstanceId constructionId,
                                               IfcModelConstructionInfo construction,
                                               ConstantList<IfcModelConstructionInsertionTargetOwner> ownersFromRoot,
                                               ConstantList<IfcModelConstructionInfo> siblings,
                                               ConstantList<ConstructionPath> subtreePaths,
                                               int depthFirstOrderInDestination)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(constructionId.IsValid, nameof(constructionId));
        Guard.ThrowIf.Argument.IsStructNotInitialized(construction.IsValid, nameof(construction));
        Guard.ThrowIf.Argument.IsStructNotInitialized(ownersFromRoot.IsValid, nameof(ownersFromRoot));
        Guard.ThrowIf.Argument.IsStructNotInitialized(siblings.IsValid, nameof(siblings));
        Guard.ThrowIf.Argument.IsStructNotInitialized(subtreePaths.IsValid, nameof(subtreePaths));
        // Owners and siblings may be empty lists, but the subtree path list must hold at least one
        // entry.
        Guard.ThrowIf.Argument.IsZero(subtreePaths.Count, nameof(subtreePaths));
        // The upper bound int.MaxValue makes this a plain non-negative check: 0 is accepted, -1 is
        // not.
        Guard.ThrowIf.Argument.OutOfRange(depthFirstOrderInDestination, 0, int.MaxValue, nameof(depthFirstOrderInDestination));

        ConstructionId = constructionId;
        Construction = construction;
        OwnersFromRoot = ownersFromRoot;
        Siblings = siblings;
        SubtreePaths = subtreePaths;
        DepthFirstOrderInDestination = depthFirstOrderInDestination;
    }

    public ProductInstanceId ConstructionId { get; }
    public IfcModelConstructionInfo Construction { get; }
    public ConstantList<IfcModelConstructionInsertionTargetOwner> OwnersFromRoot { get; }
    public ConstantList<IfcModelConstructionInfo> Siblings { get; }
    public ConstantList<ConstructionPath> SubtreePaths { get; }
    public int DepthFirstOrderInDestination { get; }
}
