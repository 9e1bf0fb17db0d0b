/*
 * Builds the bind window's tree from a root construction's node info and tracks which node is
 * selected. The constructor walks the info recursively: it records every node's path in a list and
 * in a dictionary keyed by construction id, sorts each node's children for display, and subscribes
 * the tree to every node's changes. After that, SelectedNode follows the IsSelected flags the view
 * sets on the nodes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Guard;

namespace Eldeza.Constructions.ClientCommands.BindToConstruction;

/// <summary>
/// Построение сборки изделия, показываемое в окне привязки.
/// </summary>
internal sealed partial class SelectableConstructionTree : INotifyPropertyChanged
{
	private readonly ConstantList<ConstructionPath> _allPaths;
	private readonly ConstantDictionary<ProductInstanceId, ConstructionPath> _pathByConstruction;

	private SelectableConstructionNode? _selectedNode;

	public SelectableConstructionTree(ConstructionTreeNodeInfo rootConstruction)
	{
		ThrowIf.Argument.IsNull(rootConstruction);

		var allPaths = ConstantList.CreateBuilder<ConstructionPath>(0);
		var pathByConstruction = ConstantDictionary.CreateBuilder<ProductInstanceId, ConstructionPath>(0);

		// The root path starts from the root construction's name; each child's path extends its
		// parent's path with the child's name.
		var rootPath = ConstructionPath.CreateRoot(rootConstruction.Name);
		var rootNode = BuildNode(rootConstruction, rootPath, allPaths, pathByConstruction);

		Roots = new[] { rootNode };
		_allPaths = allPaths.MoveToConstant();
		_pathByConstruction = pathByConstruction.MoveToConstant();
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	public IReadOnlyList<SelectableConstructionNode> Roots { get; }

	public SelectableConstructionNode? SelectedNode
	{
		get => _selectedNode;
		private set
		{
			if (ReferenceEquals(_selectedNode, value))
			{
				return;
			}

			_selectedNode = value;
			OnPropertyChanged();
		}
	}

	private SelectableConstructionNode BuildNode(
		ConstructionTreeNodeInfo nodeInfo,
		ConstructionPath path,
		ConstantList<ConstructionPath>.Builder allPaths,
		ConstantDictionary<ProductInstanceId, ConstructionPath>.Builder pathByConstruction)
	{
		// Paths are recorded before the children are visited, so the list is in pre-order and
		// follows the input child order, not the sorted one.
		allPaths.Add(path);
		pathByConstruction.Add(nodeInfo.Id, path);

		var children = new List<SelectableConstructionNode>(nodeInfo.Children.Count);
		foreach (var childInfo in nodeInfo.Children)
		{
			var childPath = path.Append(childInfo.Name);
			var child = BuildNode(childInfo, childPath, allPaths, pathByConstruction);
			children.Add(child);
		}

		children.Sort((left, right) => CompareSiblings(left, right));

		var node = new SelectableConstructionNode(nodeInfo.Id, nodeInfo.Name, children);
		node.PropertyChanged += OnNodeChanged;
		return node;
	}

	private static int CompareSiblings(SelectableConstructionNode left, SelectableConstructionNode right)
	{
		var comparisonResult = DisplayNameComparer.Instance.Compare(left.Name, right.Name);

		// Порядок сборок с одинаковыми именами не важен, лишь стабилен — по идентификатору сборки.
		return comparisonResult == 0
			? ProductInstanceIdOrder.Compare(left.Id, right.Id)
			: comparisonResult;
	}

	/// <summary>
	/// Only IsSelected changes matter. A newly selected node always becomes SelectedNode, while a
	/// deselected one clears it only if it is still the current selection. For example, if A is
	/// selected and the user picks B, B's event sets SelectedNode to B, and A's later deselection
	/// leaves B in place.
	/// </summary>
	private void OnNodeChanged(object? sender, PropertyChangedEventArgs e)
	{
		if (e.PropertyName != nameof(SelectableConstructionNode.IsSelected)
			|| sender is not SelectableConstructionNode selectedNode)
		{
			return;
		}

		if (selectedNode.IsSelected)
		{
			SelectedNode = selectedNode;
		}
		else if (ReferenceEquals(SelectedNode, selectedNode))
		{
			SelectedNode = null;
		}
	}

	private void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
