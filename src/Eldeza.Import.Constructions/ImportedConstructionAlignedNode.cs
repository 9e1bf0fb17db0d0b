using Eldeza.Constructions;

namespace Eldeza.Import.Constructions;

/// <summary>
/// Represents a node <see cref="Node"/> of the imported tree of
/// constructions, and the corresponding construction <see cref="AlignedConstruction"/> in the definitive constructions tree
/// of destination.
/// </summary>
public readonly struct ImportedConstructionAlignedNode
{
	internal ImportedConstructionAlignedNode(ImportedConstructionTree.Node node, ConstructionInProductTree alignedConstruction)
	{
		// Both parts must be initialized, so a constructed pair always has a real node and a
		// construction tied to a real product.
		Guard.ThrowIf.Argument.IsStructNotInitialized(node.IsValid, nameof(node));
		Guard.ThrowIf.Argument.IsStructNotInitialized(alignedConstruction.ConstructionProduct.IsValid, nameof(alignedConstruction));
		
		Node = node;
		AlignedConstruction = alignedConstruction;
	}
	
	public ImportedConstructionTree.Node Node { get; }
	
	public ConstructionInProductTree AlignedConstruction { get; }
}
