using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData.Constructions;

namespace Eldeza.Import.Constructions;

/// <summary>
/// Pairs the imported nodes with <see cref="IImportedConstructionTargets">targets</see>, (usually
/// <see cref="ConstructionInTree"/> or <see cref="ConstructionInProductTree"/>), that is,
/// matches imported
/// nodes with their corresponding constructions, according to their kind and the position.
/// </summary>
internal sealed partial class ImportedConstructionNodeAligner<TTargets>
	where TTargets : struct, IImportedConstructionTargets
{
	private const int RootPosition = 0;
	
	private readonly ImportedConstructionTree.Node _importedRoot;
	private readonly TTargets _targets;
	private readonly ConstantList<ImportedConstructionTree.Node> _subtree;
	private readonly ConstantDictionary<ImportedConstructionTree.Node, ConstantList<int>> _candidatesByNode;
	
	private ImportedConstructionNodeAligner(
		ImportedConstructionTree.Node importedRoot,
		TTargets targets,
		TransformationMatrix importedTreePlacementInTarget
	)
	{
		_importedRoot = importedRoot;
		_targets = targets;
		// The subtree is flattened once and kept, and index 0 of it is treated as the imported
		// root itself.
		_subtree = importedRoot.SelectSubtree();
		// Candidates are computed once at construction, so later alignment steps reuse them
		// instead of rescanning every target per node.
		_candidatesByNode = CollectCandidatesByNode(_subtree, targets, importedTreePlacementInTarget);
	}
	
	/// <summary>
	/// Matches the imported subtree under <paramref name="importedRoot"/> with the targets positions provided in
	/// this aligner's constructor.
	/// </summary>
	public static ImportedConstructionNodePairs AlignSubtree(
		ImportedConstructionTree.Node importedRoot,
		TTargets targets,
		TransformationMatrix importedTreePlacementInTarget
	)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(importedRoot.IsValid, nameof(importedRoot));
		Guard.ThrowIf.Argument.IsNull(importedTreePlacementInTarget, nameof(importedTreePlacementInTarget));
		
		var aligner = new ImportedConstructionNodeAligner<TTargets>(importedRoot, targets, importedTreePlacementInTarget);

		return aligner.AlignNodes();
	}
	
	/// <summary>
	/// Collects the candidate target positions of the <paramref name="subtree"/> nodes, matching them by kind
	/// and placement.
	/// <br/>
	/// The root node of the subtree (at <see cref="RootPosition"/>) is skipped.
	/// </summary>
	private static ConstantDictionary<ImportedConstructionTree.Node, ConstantList<int>> CollectCandidatesByNode(
		ConstantList<ImportedConstructionTree.Node> subtree,
		TTargets targets,
		TransformationMatrix importedTreePlacement
	)
	{
		var builder = ConstantDictionary.CreateBuilder<ImportedConstructionTree.Node, ConstantList<int>>(subtree.Count);

		// Starts at 1 to skip the root at RootPosition; the root is paired by the caller, so it
		// gets no entry in the dictionary.
		for (int index = 1; index < subtree.Count; index++)
		{
			var node = subtree[index];
			var construction = node.Construction;
			// The node placement is relative to the imported tree, so it is moved into target
			// coordinates before comparing with target placements.
			var overallPlacement = importedTreePlacement * construction.Placement;
			var candidates = ConstantList.CreateBuilder<int>(0);
			
			for (int candidateIndex = 0; candidateIndex < targets.Count; candidateIndex++)
			{
				if (targets.GetKind(candidateIndex) == construction.Kind &&
				    ConstructionPlacements.AlignsWith(overallPlacement, targets.GetPlacement(candidateIndex)))
				{
					candidates.Add(candidateIndex);
				}
			}
			
			// Every non-root node gets an entry even with no candidates, so lookups by node never
			// miss; an empty list marks a node with no match.
			builder.Add(node, candidates.MoveToConstant());
		}
		
		return builder.MoveToConstant();
	}
	
	/// <summary>
	/// Selects all the targets positions of the node's kind which are inside the specified position within the targets.
	/// </summary>
	private ConstantList<int> SelectComparedPositions(ImportedConstructionTree.Node node, int parentPosition)
	{
		var constructionKind = node.Construction.Kind;
		var positionsBuilder = ConstantList.CreateBuilder<int>(0);
		
		for (int comparedPosition = 0; comparedPosition < _targets.Count; comparedPosition++)
		{
			if (_targets.GetKind(comparedPosition) == constructionKind &&
			    _targets.IsInside(comparedPosition, parentPosition))
			{
				positionsBuilder.Add(comparedPosition);
			}
		}

		return positionsBuilder.MoveToConstant();
	}
	
	/// <summary>
	/// True only when each child has at least one candidate inside the given position; an empty
	/// child list returns true. Every child must be a key of the dictionary or the lookup throws.
	/// </summary>
	private bool AlignsEveryChildCompletely(
		int candidatePosition,
		ConstantList<ImportedConstructionTree.Node> children,
		Dictionary<ImportedConstructionTree.Node, ConstantList<int>> completeCandidatesByNode
	)
	{
		foreach (var child in children)
		{
			if (!TryFindFirstInside(completeCandidatesByNode[child], candidatePosition, out int
				    firstFittingChildCandidatePosition))
			{
				return false;
			}
		}

		return true;
	}
	
	/// <summary>
	/// Returns the first match in list order, so the order of the positions decides which inner
	/// position is chosen; -1 is returned on failure and must not be used as a position.
	/// </summary>
	private bool TryFindFirstInside(
		ConstantList<int> positions,
		int outerPosition,
		out int innerPosition)
	{
		foreach (int position in positions)
		{
			if (_targets.IsInside(position, outerPosition))
			{
				innerPosition = position;
				return true;
			}
		}
		
		innerPosition = -1;
		return false;
	}
}
