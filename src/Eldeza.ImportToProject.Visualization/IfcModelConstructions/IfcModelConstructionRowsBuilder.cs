/*
 * Turns the chosen construction option into a flat, depth-first list of rows that pairs each node
 * of the imported file tree with its place in the project construction tree. Build takes one of
 * four paths: a whole tree marked Created, an empty list, a whole tree marked Unaligned, or an
 * aligned walk. The aligned walk runs on an instance that keeps the alignment info and appends to
 * one shared row list. AddNode sends each file node to AddAligned or AddUnaligned, and AddAligned
 * inserts project levels that nothing in the file uses as Unused rows, sorted by height. Indent
 * depths and building numbers are passed down through the recursion.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Eldeza.Functional;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.ImportToProject.Visualization.Resources;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Prisarix.Common.ValueObjects.Common;
using static Eldeza.ModelsRepository.BasicData.Constructions.ConstructionPlacements;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

internal sealed class IfcModelConstructionRowsBuilder
{
	private readonly IfcModelConstructionAlignmentInfo _info;
	/// <summary>
	/// Rows are kept in output order; each Add appends, so the order of the recursive calls is the
	/// display order.
	/// </summary>
	private readonly List<IfcModelConstructionRowViewModel> _rows = [];

	private IfcModelConstructionRowsBuilder(IfcModelConstructionAlignmentInfo info)
	{
		_info = info;
	}

	public static IReadOnlyList<IfcModelConstructionRowViewModel> Build(IfcModelConstructionChoiceModel model)
	{
		Guard.ThrowIf.Argument.IsNull(model);
		var option = model.ChosenOption;
		// When constructions are created from the file, every file node is shown as Created with
		// an empty construction text.
		if (option.TryGetCreationRoot(out var fileRoot))
		{
			return BuildUniform(fileRoot, IfcModelConstructionStatus.Created, string.Empty);
		}

		// An option that is neither a creation nor a place must be the import without
		// constructions and yields no rows; any other option fails the invariant guard.
		if (!option.TryGetPlace(out var place))
		{
			Guard.ThrowIf.Invariant.Failed(
				option.IsWithoutConstructions, "The option must be a place, the creation from the file or the import without constructions");
			return [];
		}

		// Without alignment info, only the minimal root tree is shown, and every row is marked
		// Unaligned with the not-aligned text.
		if (!place.TryGetAlignmentInfo(out var info))
		{
			return BuildUniform(model.MinimalRoot, IfcModelConstructionStatus.Unaligned, Strings.IfcModelConstructionRowNotAligned);
		}

		var builder = new IfcModelConstructionRowsBuilder(info);
		// TryAddLevelRoot handles a root aligned to a Level; any other root is walked from file
		// and construction depth 0 with no building number.
		if (!builder.TryAddLevelRoot(place.InsertionTarget))
		{
			builder.AddNode(info.Alignment.ImportedRoot, 0, 0, null);
		}

		return builder._rows;
	}

	private static List<IfcModelConstructionRowViewModel> BuildUniform(
		IfcModelImportedConstructionTree.Node root,
		IfcModelConstructionStatus status,
		string constructionText)
	{
		var rows = new List<IfcModelConstructionRowViewModel>();
		// This is a pre-order walk: a node's row comes before its children's rows, and the
		// construction cell copies the file depth, so both columns share one indent.
		AddUniform(root, 0, status, constructionText, null, rows);
		return rows;
	}

	private static void AddUniform(
		IfcModelImportedConstructionTree.Node node,
		int fileDepth,
		IfcModelConstructionStatus status,
		string constructionText,
		IfcModelImportedConstructionTree.NodeNumber? parentBuildingNumber,
		List<IfcModelConstructionRowViewModel> rows)
	{
		var buildingNumber = SelectBuildingNumber(node, parentBuildingNumber);
		rows.Add(new IfcModelConstructionRowViewModel(
			NewFileCell(node, fileDepth, buildingNumber),
			new IfcModelConstructionRowConstructionCell(fileDepth, constructionText, string.Empty, status)));
		foreach (var child in node.Children)
		{
			AddUniform(child, fileDepth + 1, status, constructionText, buildingNumber, rows);
		}
	}

	/// <summary>
	/// A plan-unit node starts its own building number and any other node inherits its parent's, so
	/// a row carries the number of its nearest plan-unit ancestor or itself, or null above the
	/// first one.
	/// </summary>
	private static IfcModelImportedConstructionTree.NodeNumber? SelectBuildingNumber(
		IfcModelImportedConstructionTree.Node node,
		IfcModelImportedConstructionTree.NodeNumber? parentBuildingNumber)
	{
		return IfcModelConstructionKinds.IsPlanUnit(node.Construction.Kind) ? node.Number : parentBuildingNumber;
	}

	private static IfcModelConstructionRowFileCell NewFileCell(
		IfcModelImportedConstructionTree.Node node,
		int depth,
		IfcModelImportedConstructionTree.NodeNumber? buildingNumber)
	{
		return new IfcModelConstructionRowFileCell(
			depth, IfcModelConstructionNodeTexts.DescribeName(node), IfcModelConstructionNodeTexts.DescribeElevation(node), buildingNumber);
	}

	/// <summary>
	/// Counts parent links up to the product tree root; a root gives 0, and a level under a
	/// building under the root gives 2.
	/// </summary>
	private static int GetDepth(IfcModelConstructionProductTree.Node construction)
	{
		var depth = 0;
		var ancestor = construction;
		while (ancestor.TryGetParent(out var parent))
		{
			ancestor = parent;
			++depth;
		}

		return depth;
	}

	/// <summary>
	/// Returns the height of placement above parentPlacement in meters, or 0 when TryGetHeightAbove
	/// finds none; callers here use it only as a sort key.
	/// </summary>
	private static double GetHeight(TransformationMatrix parentPlacement, TransformationMatrix placement)
	{
		return TryGetHeightAbove(parentPlacement, placement, out var height)
			? Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.ValueInMeter(height)
			: default(double);
	}

	/// <summary>
	/// Returns false only when the imported root is not aligned to a Level, which leaves Build to
	/// walk the tree normally.
	/// </summary>
	private bool TryAddLevelRoot(Optional<IfcModelConstructionInsertionTarget> insertionTarget)
	{
		var node = _info.Alignment.ImportedRoot;
		if (!_info.Alignment.TryGetAlignedConstruction(node, out var construction)
			|| construction.Construction.Kind != ConstructionKind.Level)
		{
			return false;
		}

		// With no insertion target, or when no owner placement can be collected, the root level is
		// shown alone with an empty elevation text.
		if (!insertionTarget.HasValue
			|| !IfcModelConstructionTargetSiblings.TryCollectWithOwnerPlacement(insertionTarget.Value, out var ownerPlacement, out var siblings))
		{
			AddAligned(node, construction, 0, string.Empty, null);
			return true;
		}

		var target = insertionTarget.Value;
		var importedHeight = GetHeight(ownerPlacement, target.Construction.Placement);
		// The file root is sorted together with the target's same-kind siblings by height above
		// the owner. For example, siblings at 0 m and 6 m and a target at 3 m give the order
		// sibling, file root with its subtree, sibling. OrderBy is stable, so on equal heights the
		// file root stays first.
		var levels = new List<RowSource>(siblings.Count + 1) { RowSource.FromFile(node, importedHeight) };
		foreach (var level in siblings)
		{
			// Siblings take the construction depth of the aligned root level, so they indent level
			// with it.
			levels.Add(RowSource.FromUnusedLevel(level, GetDepth(construction), GetHeight(ownerPlacement, level.Placement)));
		}

		foreach (var level in levels.OrderBy(level => level.SortHeight))
		{
			if (level.TryGetFileNode(out var fileNode))
			{
				// The file root's elevation is described from the target placement relative to the
				// owner, not from the node itself.
				var elevationText = IfcModelConstructionNodeTexts.DescribeElevation(ownerPlacement, target.Construction.Placement);
				AddAligned(fileNode, construction, 0, elevationText, null);
				continue;
			}

			Guard.ThrowIf.Invariant.Failed(level.TryGetUnusedLevel(out var unusedLevel, out var constructionDepth),
				"A level must be a node of the file or an unused level");
			// Unused siblings measure their elevation against the owner placement and sit at file
			// depth 0 with no building number.
			AddUnusedLevel(unusedLevel, ownerPlacement, 0, constructionDepth, null);
		}

		return true;
	}

	/// <summary>
	/// unalignedConstructionDepth is used only when the node has no aligned construction; an
	/// aligned node takes its depth from its own position in the product tree.
	/// </summary>
	private void AddNode(
		IfcModelImportedConstructionTree.Node node,
		int fileDepth,
		int unalignedConstructionDepth,
		IfcModelImportedConstructionTree.NodeNumber? parentBuildingNumber)
	{
		if (_info.Alignment.TryGetAlignedConstruction(node, out var construction))
		{
			AddAligned(node, construction, fileDepth, IfcModelConstructionNodeTexts.DescribeElevation(node), parentBuildingNumber);
			return;
		}

		AddUnaligned(node, fileDepth, unalignedConstructionDepth, parentBuildingNumber);
	}

	/// <summary>
	/// Adds the node's row, then walks its children merged with the unused project levels under the
	/// aligned construction. A file child goes through AddNode one level deeper on both sides. An
	/// unused level gets an Unused row at the child file depth, measured against this
	/// construction's placement.
	/// </summary>
	private void AddAligned(
		IfcModelImportedConstructionTree.Node node,
		IfcModelConstructionProductTree.Node construction,
		int fileDepth,
		string elevationText,
		IfcModelImportedConstructionTree.NodeNumber? parentBuildingNumber)
	{
		var buildingNumber = SelectBuildingNumber(node, parentBuildingNumber);
		var constructionDepth = GetDepth(construction);
		_rows.Add(new IfcModelConstructionRowViewModel(
			new IfcModelConstructionRowFileCell(fileDepth, IfcModelConstructionNodeTexts.DescribeName(node), elevationText, buildingNumber),
			NewAlignedConstructionCell(node, construction, constructionDepth)));
		var parentPlacement = construction.Construction.Placement;
		foreach (var child in MergeChildrenWithUnusedLevels(node, construction))
		{
			if (child.TryGetFileNode(out var childFileNode))
			{
				AddNode(childFileNode, fileDepth + 1, constructionDepth + 1, buildingNumber);
			}
			else
			{
				Guard.ThrowIf.Invariant.Failed(child.TryGetUnusedLevel(out var unusedLevel, out var depthWithoutPair),
					"A child must be a node of the file or an unused level");
				AddUnusedLevel(unusedLevel, parentPlacement, fileDepth + 1, depthWithoutPair, buildingNumber);
			}
		}
	}

	private IfcModelConstructionRowConstructionCell NewAlignedConstructionCell(
		IfcModelImportedConstructionTree.Node node, IfcModelConstructionProductTree.Node construction, int depth)
	{
		var status = _info.GetStatus(node);
		var path = _info.GetPath(construction);
		// PartlyAligned rows keep the path name, but the does-not-fit message takes the place of
		// the path text as the second string.
		var text = status == IfcModelConstructionStatus.PartlyAligned ? Strings.IfcModelConstructionTargetDoesNotFit : path.Text;
		return new IfcModelConstructionRowConstructionCell(depth, path.Name, text, status);
	}

	/// <summary>
	/// Once a node is unaligned, its whole subtree is shown unaligned without checking the children
	/// for alignment. Children indent one step below the cell depth actually used, which for a
	/// Building mismatch is the depth of the compared construction rather than the depth passed in.
	/// </summary>
	private void AddUnaligned(
		IfcModelImportedConstructionTree.Node node,
		int fileDepth,
		int constructionDepth,
		IfcModelImportedConstructionTree.NodeNumber? parentBuildingNumber)
	{
		var buildingNumber = SelectBuildingNumber(node, parentBuildingNumber);
		var constructionCell = NewUnalignedNodeConstructionCell(node, constructionDepth);
		_rows.Add(new IfcModelConstructionRowViewModel(NewFileCell(node, fileDepth, buildingNumber), constructionCell));
		foreach (var child in node.Children)
		{
			AddUnaligned(child, fileDepth + 1, constructionCell.Depth + 1, buildingNumber);
		}
	}

	private IfcModelConstructionRowConstructionCell NewUnalignedNodeConstructionCell(
		IfcModelImportedConstructionTree.Node node, int depthWithoutPair)
	{
		// With no recorded mismatch, the cell gets the plain not-aligned text at the passed depth.
		if (!_info.TryGetMismatch(node, out var mismatch))
		{
			return new IfcModelConstructionRowConstructionCell(
				depthWithoutPair, Strings.IfcModelConstructionRowNotAligned, string.Empty, IfcModelConstructionStatus.Unaligned);
		}

		var kind = node.Construction.Kind;
		// A mismatched Level keeps the passed depth and shows the does-not-fit text with the
		// reason. A mismatched Building takes the depth and path name of the construction it was
		// compared with. A mismatch on any other kind throws InvalidEnumArgumentException.
		return kind switch { ConstructionKind.Level =>
				new IfcModelConstructionRowConstructionCell(
					depthWithoutPair, Strings.IfcModelConstructionTargetDoesNotFit, mismatch.Reason, IfcModelConstructionStatus.Unaligned),
			ConstructionKind.Building => new IfcModelConstructionRowConstructionCell(
				GetDepth(mismatch.ComparedConstruction), _info.GetPath(mismatch.ComparedConstruction).Name, mismatch.Reason,
				IfcModelConstructionStatus.Unaligned), _ => throw new InvalidEnumArgumentException(
				nameof(kind), (int) kind, typeof(ConstructionKind))};
	}

	/// <summary>
	/// An unused level has no file node, so its file cell has an empty name, shows the level's
	/// elevation relative to parentPlacement and inherits the surrounding building number.
	/// </summary>
	private void AddUnusedLevel(
		IfcModelConstructionInfo level,
		TransformationMatrix parentPlacement,
		int fileDepth,
		int constructionDepth,
		IfcModelImportedConstructionTree.NodeNumber? parentBuildingNumber)
	{
		_rows.Add(new IfcModelConstructionRowViewModel(
			new IfcModelConstructionRowFileCell(
				fileDepth, string.Empty, IfcModelConstructionNodeTexts.DescribeElevation(parentPlacement, level.Placement), parentBuildingNumber),
			new IfcModelConstructionRowConstructionCell(constructionDepth, level.Path.Name, string.Empty, IfcModelConstructionStatus.Unused)));
	}

	private List<IfcModelConstructionProductTree.Node> CollectUnusedLevels(IfcModelConstructionProductTree.Node construction)
	{
		var levels = new List<IfcModelConstructionProductTree.Node>();
		CollectUnusedLevels(construction, levels);
		return levels;
	}

	/// <summary>
	/// Walks the product tree below construction. Used nodes and plan units are skipped along with
	/// their whole subtrees, an unused Level is collected without looking below it, and any other
	/// unused node is searched through.
	/// </summary>
	private void CollectUnusedLevels(IfcModelConstructionProductTree.Node construction, List<IfcModelConstructionProductTree.Node> levels)
	{
		foreach (var child in construction.Children)
		{
			var childKind = child.Construction.Kind;
			if (_info.Alignment.IsUsed(child) || IfcModelConstructionKinds.IsPlanUnit(childKind))
			{
				continue;
			}

			if (childKind == ConstructionKind.Level)
			{
				levels.Add(child);
			}
			else
			{
				CollectUnusedLevels(child, levels);
			}
		}
	}

	/// <summary>
	/// Non-level file children come first in file order; their sort height of 0 is never used. File
	/// level children and unused project levels are then sorted together by height above the parent
	/// construction, and on ties file levels stay first.
	/// </summary>
	private IEnumerable<RowSource> MergeChildrenWithUnusedLevels(
		IfcModelImportedConstructionTree.Node node,
		IfcModelConstructionProductTree.Node construction)
	{
		var parentPlacement = construction.Construction.Placement;
		var fileSources = new List<RowSource>();
		var levelSources = new List<RowSource>();
		foreach (var child in node.Children)
		{
			var importedConstruction = child.Construction;
			if (importedConstruction.Kind != ConstructionKind.Level)
			{
				fileSources.Add(RowSource.FromFile(child, 0));
			}
			else
			{
				// A level aligned to a project construction is measured at that construction's
				// placement; an unaligned one has its imported placement mapped into the product
				// tree first.
				var childPlacement = _info.Alignment.TryGetAlignedConstruction(child, out var childConstruction)
					? childConstruction.Construction.Placement
					: _info.Alignment.ImportedTreePlacementInProductTree * importedConstruction.Placement;
				levelSources.Add(RowSource.FromFile(child, GetHeight(parentPlacement, childPlacement)));
			}
		}

		foreach (var unusedLevel in CollectUnusedLevels(construction))
		{
			var level = unusedLevel.Construction;
			// The path is filled in before the level is wrapped, because AddUnusedLevel shows
			// level.Path.Name.
			level.Path = _info.GetPath(unusedLevel);
			var levelConstruction = level;
			levelSources.Add(RowSource.FromUnusedLevel(levelConstruction, GetDepth(unusedLevel), GetHeight(parentPlacement, levelConstruction.Placement)));
		}

		// Both lists are filled here, but the concatenation and the sort run only while AddAligned
		// enumerates the result.
		return fileSources.Concat(levelSources.OrderBy(level => level.SortHeight));
	}

	/// <summary>
	/// Holds either a file node or an unused level with its construction depth, plus a sort height.
	/// Each factory requires its item to be valid and leaves the other field at default, and the
	/// Try methods report which one is set through IsValid.
	/// </summary>
	private readonly struct RowSource
	{
		private readonly IfcModelImportedConstructionTree.Node _fileNode;
		private readonly IfcModelConstructionInfo _unusedLevel;
		private readonly int _constructionDepth;

		private RowSource(
			IfcModelImportedConstructionTree.Node fileNode, IfcModelConstructionInfo unusedLevel, int constructionDepth, double sortHeight)
		{
			_fileNode = fileNode;
			_unusedLevel = unusedLevel;
			_constructionDepth = constructionDepth;
			SortHeight = sortHeight;
		}

		public double SortHeight { get; }

		public static RowSource FromFile(IfcModelImportedConstructionTree.Node fileNode, double sortHeight)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(fileNode.IsValid, nameof(fileNode));
			return new RowSource(fileNode, default, 0, sortHeight);
		}

		public static RowSource FromUnusedLevel(IfcModelConstructionInfo unusedLevel, int constructionDepth, double sortHeight)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(unusedLevel.IsValid, nameof(unusedLevel));
			return new RowSource(default, unusedLevel, constructionDepth, sortHeight);
		}

		public bool TryGetFileNode(out IfcModelImportedConstructionTree.Node fileNode)
		{
			fileNode = _fileNode;
			return fileNode.IsValid;
		}

		public bool TryGetUnusedLevel(out IfcModelConstructionInfo unusedLevel, out int constructionDepth)
		{
			unusedLevel = _unusedLevel;
			constructionDepth = _constructionDepth;
			return unusedLevel.IsValid;
		}
	}
}
