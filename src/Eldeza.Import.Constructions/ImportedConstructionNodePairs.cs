using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.Constructions;

/// <summary>
/// Represents the result of the alignment made by an <see cref="ImportedConstructionNodeAligner{TTargets}"/>.
/// </summary>
internal sealed class ImportedConstructionNodePairs
{
	public ImportedConstructionNodePairs(
		ConstantList<(ImportedConstructionTree.Node Node, int SelectedPosition)> alignedNodes,
		ConstantList<(ImportedConstructionTree.Node Node, ConstantList<int> NonAligningPositions)> unalignedNodes)
	{
		// Both lists must be initialized; either may be empty, for example when nothing aligned.
		Guard.ThrowIf.Argument.IsStructNotInitialized(alignedNodes.IsValid, nameof(alignedNodes));
		Guard.ThrowIf.Argument.IsStructNotInitialized(unalignedNodes.IsValid, nameof(unalignedNodes));
		
		AlignedNodes = alignedNodes;
		UnalignedNodes = unalignedNodes;
	}
	
	/// <summary>
	/// Contains pairs of an imported node and its selected counterpart position within the target subtree.
	/// </summary>
	public ConstantList<(ImportedConstructionTree.Node Node, int SelectedPosition)> AlignedNodes { get; }

	/// <summary>
	/// Contains nodes whose aligning by position to the target failed, along with the positions that were discarded.
	/// </summary>
	public ConstantList<(ImportedConstructionTree.Node Node, ConstantList<int> NonAligningPositions)>
			UnalignedNodes { get; }
}
