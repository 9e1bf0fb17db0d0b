/*
 * Serves one searchable tab: the given category nodes go into an observable filtered list storage,
 * and that storage becomes the filter provider's tree. Text written to Filter goes to the
 * provider, Items reads the storage's filtered view, and the title and context menu provider are
 * passed through unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.Windows.Input.TreeViewItem.Filtering;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using Eldeza.Xceed.Wpf.Toolkit.SearchableSelectionTreeTabs;

namespace Eldeza.FamiliesExplorer.FamilySelection;

/// <summary>
/// A tab of the guaranteed-or-any family selection: the family categories it is given, filtered by the typed text,
/// with the family explorer's context menu.
/// </summary>
internal sealed class FamiliesSelectionTree : ISearchableSelectionTreeViewModel
{
    private readonly ObservableFilteredListStorage<FilteringTreeViewItemNode> _categories = new();
    private readonly FilteringTreeProvider<FilteringTreeViewItemNode> _filterProvider = new();

    public FamiliesSelectionTree(string title, IReadOnlyCollection<FilteringTreeViewItemNode> categories, IContextMenuProvider contextMenuProvider)
    {
        Guard.ThrowIf.Argument.IsNull(title);
        Guard.ThrowIf.Argument.IsNull(categories);
        Guard.ThrowIf.Argument.IsNull(contextMenuProvider);

        Title = title;
        ContextMenuProvider = contextMenuProvider;
        _categories.AddRange(categories);
        // The provider gets the storage already filled with the categories, the same instance that
        // Items reads from.
        _filterProvider.SetTree(_categories);
    }

    public string Title { get; }

    public IEnumerable Items => _categories.FilteredObservableListView;

    public IContextMenuProvider ContextMenuProvider { get; }

    public string Filter
    {
        get => _filterProvider.Filter;
        set
        {
            // Only null is rejected, so an empty string still reaches the provider.
            Guard.ThrowIf.Argument.IsNull(value);
            _filterProvider.Filter = value;
        }
    }
}
