/*
 * Keeps the tree view's horizontal scroll position when an item asks to be brought into view, and
 * cancels the bring-into-view request that follows an expand or collapse. Every item handled
 * through this dictionary instance shares these fields.
 */
using System.Windows;
using System.Windows.Controls;
using Eldeza.Windows.Input.Extensions;

namespace Eldeza.WPF.Controls.MultiSelectTreeView;

/// <summary>
/// Resource dictionary for <see cref="MultiSelectTreeView"/>.
/// </summary>
public sealed partial class MultiTreeViewResourceDictionary : ResourceDictionary
{
	private double _treeViewHorizScrollPos;
	private bool _treeViewResetHorizScroll;
	private bool _collapseStateChanged;
	private ScrollViewer? _treeViewScrollViewer;

	private void OnRequestBringIntoView(object sender, RequestBringIntoViewEventArgs eventArgs)
	{
		// The scroll viewer is looked up, cached and subscribed to on the first request only.
		if (_treeViewScrollViewer == null)
		{
			if (((MultiSelectTreeViewItem)sender).GetParentTreeView() is MultiSelectTreeView treeView &&
			    treeView.TryGetChildOfType(out _treeViewScrollViewer))
			{
				_treeViewScrollViewer.ScrollChanged += TreeViewScrollViewerScrollChanged;
			}
		}

		if (_treeViewScrollViewer != null)
		{
			// Saving the offset lets the next ScrollChanged put it back, so only vertical
			// scrolling remains.
			_treeViewResetHorizScroll = true;
			_treeViewHorizScrollPos = _treeViewScrollViewer.HorizontalOffset;
		}

		// One pending expand or collapse cancels exactly one request, and then the flag clears.
		if (_collapseStateChanged)
		{
			eventArgs.Handled = true;
			_collapseStateChanged = false;
		}
	}

	private void TreeViewScrollViewerScrollChanged(object sender, ScrollChangedEventArgs e)
	{
		if (_treeViewResetHorizScroll)
		{
			_treeViewScrollViewer?.ScrollToHorizontalOffset(_treeViewHorizScrollPos);
			_treeViewResetHorizScroll = false;
		}
	}

	private void OnCollapseStateChanged(object sender, RoutedEventArgs e)
	{
		// The flag is only set for items that sit inside a tree view.
		if (((MultiSelectTreeViewItem)sender).GetParentTreeView() != null)
		{
			_collapseStateChanged = true;
		}
	}

	private void OnLoaded(object sender, RoutedEventArgs e)
	{
		_collapseStateChanged = false;
	}
}
