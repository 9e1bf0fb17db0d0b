/*
 * Pairs a node of IfcModelImportedConstructionTree with the list of product-tree nodes compared
 * against it; both are only checked for validity, so the list may be empty.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.Commands.IfcModelConstructions;

public sealed class IfcModelConstructionUnalignedNode
{
    /// <summary>
    /// The constructor is internal, so instances are created only within this assembly.
    /// </summary>
    internal IfcModelConstructionUnalignedNode(IfcModelImportedConstructionTree.Node node, ConstantList<IfcModelConstructionProductTree.Node> comparedConstructions)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(node.IsValid, nameof(node));
        Guard.ThrowIf.Argument.IsStructNotInitialized(comparedConstructions.IsValid, nameof(comparedConstructions));

        Node = node;
        ComparedConstructions = comparedConstructions;
    }

    public IfcModelImportedConstructionTree.Node Node { get; }
    public ConstantList<IfcModelConstructionProductTree.Node> ComparedConstructions { get; }
}
