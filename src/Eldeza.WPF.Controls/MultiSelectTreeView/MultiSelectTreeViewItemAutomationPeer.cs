/*
 * Exposes a multi-select tree item to UI Automation as a tree item that supports the
 * expand/collapse, scroll-item and selection-item patterns. Its bounds come from the template part
 * "PART_Header", and its children are gathered from the expander, the header's visual subtree and
 * the generated item containers. Selection calls go through the parent tree view, which keys the
 * selection by the item's DataContext. Selection, expand and collapse calls first check IsEnabled
 * and throw ElementNotEnabledException when the item is disabled.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Eldeza.Windows.Input.Extensions;
using Prisarix.Extensions;

namespace Eldeza.WPF.Controls.MultiSelectTreeView;

/// <summary>
/// Exposes <see cref="MultiSelectTreeViewItem"/> types to UI Automation.
/// </summary>
public sealed class MultiSelectTreeViewItemAutomationPeer : ItemsControlAutomationPeer, IExpandCollapseProvider, IScrollItemProvider, ISelectionItemProvider
{
	/// <summary>
	/// Initializes a new instance of the <see cref="MultiSelectTreeViewItemAutomationPeer"/> class.
	/// </summary>
	/// <param name="owner">The <see cref="MultiSelectTreeViewItem"/> associated with this <see cref="MultiSelectTreeViewItemAutomationPeer"/>.</param>
	public MultiSelectTreeViewItemAutomationPeer(MultiSelectTreeViewItem owner)
		: base(owner)
	{
		Guard.ThrowIf.Argument.IsNull(owner);
	}

	/// <inheritdoc/>
	protected override Rect GetBoundingRectangleCore()
	{
		// The bounds cover only the header presenter, so they take in the item's own row and not
		// its expanded children; with no presenter the base bounds are used.
		if (GetContentPresenter((MultiSelectTreeViewItem)Owner) is ContentPresenter contentPresenterElement)
		{
			var point = VisualTreeHelper.GetOffset(contentPresenterElement);
			// Subtracting the offset from itself gives the presenter's own origin (0,0), which
			// PointToScreen maps to the header's top-left corner on screen.
			var point1 = new Point(point.X - point.X, point.Y - point.Y);
			point1 = contentPresenterElement.PointToScreen(point1);
			return new Rect(point1.X, point1.Y, contentPresenterElement.ActualWidth, contentPresenterElement.ActualHeight);
		}
		else
		{
			return base.GetBoundingRectangleCore();
		}
	}

	/// <inheritdoc/>
	protected override Point GetClickablePointCore()
	{
		// For example, bounds at (100, 200) that are 80 wide and 20 high give the clickable point
		// (140, 210).
		var boundingRectangle = GetBoundingRectangleCore();

		// We can't call the base because the result is a point on the screen,
		// instead we need a point within the bounding rectangle. And the center
		// of that rectangle is as good a place to click as any we can think of.
		return new Point(boundingRectangle.Width / 2 + boundingRectangle.Left, boundingRectangle.Height / 2 + boundingRectangle.Top);
	}

	[Localizable(false)]
	private static ContentPresenter? GetContentPresenter(MultiSelectTreeViewItem treeViewItem)
	{
		// Gives null when the template has no element named "PART_Header" or that element is not a
		// ContentPresenter.
		return treeViewItem.Template.FindName("PART_Header", treeViewItem) as ContentPresenter;
	}

	/// <inheritdoc/>
	[Localizable(false)]
	protected override List<AutomationPeer>? GetChildrenCore()
	{
		var treeViewItem = (MultiSelectTreeViewItem)Owner;
		var children = new List<AutomationPeer>();
		// The expander toggle, when the template has one, comes first in the child list.
		var toggleButton = treeViewItem.Template.FindName("Expander", treeViewItem) as ToggleButton;
		AddAutomationPeer(children, toggleButton);
		var elementsToProcess = new Stack<UIElement>();
		var contentPresenterElement = GetContentPresenter(treeViewItem);
		if (contentPresenterElement != null)
		{
			elementsToProcess.Push(contentPresenterElement);
		}

		// Depth-first walk: a child that has or can create a peer is added and its subtree is left
		// to that peer, while a child with no peer is pushed so its descendants are searched
		// instead.
		while (elementsToProcess.Count > 0)
		{
			var descendant = elementsToProcess.Pop();
			for (int childCount = VisualTreeHelper.GetChildrenCount(descendant), childIndex = 0; childIndex < childCount; childIndex++)
			{
				var visual = VisualTreeHelper.GetChild(descendant, childIndex) as UIElement;
				if (visual != null && (FromElement(visual) ?? CreatePeerForElement(visual)) == null)
				{
					elementsToProcess.Push(visual);
				}

				AddAutomationPeer(children, visual);
			}
		}

		// Make sure items are created
		ItemCollection items = treeViewItem.Items;

		// ContainerFromIndex gives null for items whose containers are not yet generated, and
		// AddAutomationPeer skips those.
		for (int i = 0; i < items.Count; i++)
		{
			var container = ((MultiSelectTreeViewItem)Owner).ItemContainerGenerator.ContainerFromIndex(i) as MultiSelectTreeViewItem;
			AddAutomationPeer(children, container);
		}

		// Frequently on startup, the child automation peers are not yet available.
		if (children.Count <= 0)
		{
			return null;
		}

		return children;
	}

	private static void AddAutomationPeer(List<AutomationPeer> children, UIElement? child)
	{
		if (child == null)
		{
			return;
		}

		// An existing peer for the element is reused before a new one is created, and elements
		// that produce no peer are skipped.
		var peer = FromElement(child) ?? CreatePeerForElement(child);
		if (peer != null)
		{
			children.Add(peer);
		}
	}

	/// <inheritdoc/>
	public ExpandCollapseState ExpandCollapseState
	{
		get
		{
			var treeViewItem = (MultiSelectTreeViewItem)Owner;
			// For example, an item with children and IsExpanded false reports Collapsed, and an
			// item without children reports LeafNode whatever IsExpanded holds.
			if (!treeViewItem.HasItems)
			{
				return ExpandCollapseState.LeafNode;
			}

			if (treeViewItem.IsExpanded)
			{
				return ExpandCollapseState.Expanded;
			}

			return ExpandCollapseState.Collapsed;
		}
	}

	/// <inheritdoc/>
	public bool IsSelected => ((MultiSelectTreeViewItem)Owner).IsSelectedEx;

	/// <inheritdoc/>
	public IRawElementProviderSimple SelectionContainer
	{
		get
		{
			// The property cannot return null, so each failed lookup throws
			// InvalidOperationException.
			var ownerTreeView = ((MultiSelectTreeViewItem)Owner).GetParentTreeView() ?? throw new InvalidOperationException("Could not find parent tree view.");
			var container = FromElement(ownerTreeView) ?? CreatePeerForElement(ownerTreeView) ?? throw new InvalidOperationException("Could not find parent tree view automation peer.");
			return ProviderFromPeer(container) ?? throw new InvalidOperationException("Could not create selection container provider.");
		}
	}

	/// <inheritdoc/>
	public void AddToSelection()
	{
		if (!IsEnabled())
		{
			throw new ElementNotEnabledException();
		}

		var treeViewItem = (MultiSelectTreeViewItem)Owner;
		var ownerTreeView = treeViewItem.GetParentTreeView() ?? throw new InvalidOperationException("Could not find parent tree view.");
		// The tree view keys its selection by DataContext, so an item without one is rejected
		// before the selection changes.
		_ = treeViewItem.DataContext ?? throw new InvalidOperationException("Tree view item has null DataContext.");
		ownerTreeView.AddToSelection(treeViewItem.DataContext);
		treeViewItem.BringIntoView();
	}

	/// <inheritdoc/>
	public void RemoveFromSelection()
	{
		if (!IsEnabled())
		{
			throw new ElementNotEnabledException();
		}

		var treeViewItem = (MultiSelectTreeViewItem)Owner;
		var ownerTreeView = treeViewItem.GetParentTreeView() ?? throw new InvalidOperationException("Could not find parent tree view.");
		_ = treeViewItem.DataContext ?? throw new InvalidOperationException("Tree view item has null DataContext.");
		// Removal rebuilds the selection from every selected item except this item's DataContext,
		// compared by reference through object !=; unlike AddToSelection and Select, it does not
		// bring the item into view.
		ownerTreeView.Reselect(ownerTreeView.SelectedItems.Where(item => item != treeViewItem.DataContext).ToArray());
	}

	/// <inheritdoc/>
	public void Select()
	{
		if (!IsEnabled())
		{
			throw new ElementNotEnabledException();
		}

		var treeViewItem = (MultiSelectTreeViewItem)Owner;
		var ownerTreeView = treeViewItem.GetParentTreeView() ?? throw new InvalidOperationException("Could not find parent tree view.");
		_ = treeViewItem.DataContext ?? throw new InvalidOperationException("Tree view item has null DataContext.");
		// Replaces the whole selection with this item alone.
		ownerTreeView.Reselect(new[] { treeViewItem.DataContext });
		treeViewItem.BringIntoView();
	}

	/// <inheritdoc/>
	public void Collapse()
	{
		if (!IsEnabled())
		{
			throw new ElementNotEnabledException();
		}

		var treeViewItem = (MultiSelectTreeViewItem)Owner;
		// Collapsing or expanding a leaf throws instead of doing nothing.
		if (!treeViewItem.HasItems)
		{
			throw new InvalidOperationException("Cannot collapse because item has no children.");
		}
		treeViewItem.IsExpanded = false;
	}

	/// <inheritdoc/>
	public void Expand()
	{
		if (!IsEnabled())
		{
			throw new ElementNotEnabledException();
		}

		var treeViewItem = (MultiSelectTreeViewItem)Owner;
		if (!treeViewItem.HasItems)
		{
			throw new InvalidOperationException("Cannot expand because item has no children.");
		}
		treeViewItem.IsExpanded = true;
	}

	/// <inheritdoc/>
	public override object? GetPattern(PatternInterface patternInterface)
	{
		// The peer itself implements all three patterns, so it returns itself for each of them.
		if (patternInterface == PatternInterface.ExpandCollapse)
		{
			return this;
		}
		else if (patternInterface == PatternInterface.ScrollItem)
		{
			return this;
		}
		else if (patternInterface == PatternInterface.SelectionItem)
		{
			return this;
		}

		return base.GetPattern(patternInterface);
	}

	/// <summary>
	/// Unlike the selection and expand calls, scrolling does not check IsEnabled.
	/// </summary>
	void IScrollItemProvider.ScrollIntoView()
	{
		((MultiSelectTreeViewItem)Owner).BringIntoView();
	}

	/// <inheritdoc/>
	protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
	{
		Guard.ThrowIf.Argument.IsNull(item);
		// Child data items get data peers whose parent is this item's peer.
		return new MultiSelectTreeViewItemDataAutomationPeer(item, this);
	}

	/// <inheritdoc/>
	protected override AutomationControlType GetAutomationControlTypeCore()
	{
		return AutomationControlType.TreeItem;
	}

	/// <inheritdoc/>
	protected override string GetClassNameCore()
	{
		return nameof(MultiSelectTreeViewItem);
	}
}
