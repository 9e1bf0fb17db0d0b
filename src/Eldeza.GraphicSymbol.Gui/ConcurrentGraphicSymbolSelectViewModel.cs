/*
 * Builds and maintains the symbol picker's state: a tree whose "All" root has a model branch and a
 * program branch (chosen per symbol by the folder provider), plus a separate "recent" node filled
 * from stored user data. The tree is built from the cache contents at construction. Selecting a
 * tree node gathers every symbol view model under it, sorts them, and keeps a name-filtered copy
 * for display. Hierarchy-change events and cache-change events move entries by removing them at
 * their old category path, re-adding them at the new one, then rebuilding the list. Save hands the
 * selected data to the conflict resolver, writes the result back, and records its path as recent.
 * The selection and filter setters and Save serialize on _syncRoot; the two event handlers do not
 * take it.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Container;
using Eldeza.GraphicSymbol.Gui.Resources;
using Eldeza.GraphicSymbol.Gui.UserData;
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.Windows.Input.TreeViewItem.Filtering;
using Prisarix.Extensions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Eldeza.EventBroker;
using Eldeza.GraphicSymbol.EventArgs;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.Threading.Tasks;
using Eldeza.EventBroker.Strategies;
using System;

namespace Eldeza.GraphicSymbol.Gui;

/// <summary>
/// Receives hierarchy changes published by ConcurrentGraphicSymbolViewModel instances and
/// timer-batched cache changes from any sender.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGraphicSymbolSelectViewModel : IConcurrentGraphicSymbolSelectViewModel,
    IConcurrentEventSubscriber<ConcurrentGraphicSymbolViewModel, GraphicSymbolHierarchyChangedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>,
    IConcurrentEventSubscriber<object, GraphicSymbolDataInMemoryCacheChangedEventArgs, IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>
{
    /// <summary>
    /// Shared by the selection setters, the filter setters and Save, so a list rebuild is not
    /// interleaved with another one.
    /// </summary>
    private readonly object _syncRoot = new();
    private readonly IConcurrentGraphicSymbolConflictResolver _conflictResolver;
    private readonly IConcurrentProjectUserDataManager _userDataManager;
    private readonly IAsyncLifetime _lifetime;
    private readonly IFactory<GraphicSymbolData, IConcurrentGraphicSymbolViewModel> _graphicSymbolViewModelFactory;
    private readonly IGraphicSymbolFolderProvider _folderProvider;
    private readonly IConcurrentGraphicSymbolDataInMemoryCache _cache;
    /// <summary>
    /// Every symbol under the selected node, sorted; GraphicSymbolFilter is applied to this list
    /// without walking the tree again.
    /// </summary>
    private IReadOnlyList<IConcurrentGraphicSymbolViewModel> _graphicSymbolDatas = new List<IConcurrentGraphicSymbolViewModel>();
    private IReadOnlyList<IConcurrentGraphicSymbolViewModel> _filteredGraphicSymbolDatas = new List<IConcurrentGraphicSymbolViewModel>();
    private GraphicSymbolTreeListBoxItem _selectedGraphicSymbolTreeListBoxItem;
    private string _graphicSymbolFilter = string.Empty;
    /// <summary>
    /// Holds the "All" root through SetTree and owns the category filter text that CategoryFilter
    /// reads and writes.
    /// </summary>
    private readonly FilteringTreeProvider<GraphicSymbolTreeListBoxItem> _graphicSymbolTreeFilterProvider = new();
    private readonly GraphicSymbolTreeListBoxItem _recent;
    /// <summary>
    /// Parent of model symbols; _programGraphicSymbols holds every symbol the folder provider does
    /// not classify as a model symbol.
    /// </summary>
    private readonly GraphicSymbolTreeListBoxItem _modelGraphicSymbols;
    private readonly GraphicSymbolTreeListBoxItem _programGraphicSymbols;
    private IConcurrentGraphicSymbolViewModel _selectedGraphicSymbolData;

    public ConcurrentGraphicSymbolSelectViewModel(
        IConcurrentGraphicSymbolConflictResolver conflictResolver,
        IConcurrentProjectUserDataManager userDataManager,
        IAsyncLifetime lifetime,
        IFactory<GraphicSymbolData, IConcurrentGraphicSymbolViewModel> graphicSymbolViewModelFactory,
        IGraphicSymbolFolderProvider folderProvider,
        IConcurrentGraphicSymbolDataInMemoryCache cache)
    {
        Guard.ThrowIf.Argument.IsNull(conflictResolver);
        Guard.ThrowIf.Argument.IsNull(userDataManager);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(graphicSymbolViewModelFactory);
        Guard.ThrowIf.Argument.IsNull(folderProvider);
        Guard.ThrowIf.Argument.IsNull(cache);

        _conflictResolver = conflictResolver;
        _userDataManager = userDataManager;
        _lifetime = lifetime;
        _graphicSymbolViewModelFactory = graphicSymbolViewModelFactory;
        _folderProvider = folderProvider;
        _cache = cache;

        _recent = new GraphicSymbolTreeListBoxItem(Strings.RecentGraphicSymbols)
        {
            Icon = Images.RecentGraphicSymbols
        };

        // The branch fields must be assigned before InitializeTree runs, because AddTreeElement
        // places each symbol under one of them.
        _modelGraphicSymbols = new GraphicSymbolTreeListBoxItem(Strings.ModelGraphicSymbols).WithSwappingIcons(Images.OpenFolder, Images.ClosedFolder);
        _programGraphicSymbols = new GraphicSymbolTreeListBoxItem(Strings.ProgramGraphicSymbols) { IsExpanded = false };
        _programGraphicSymbols.WithSwappingIcons(Images.OpenFolder, Images.ClosedFolder);

        var root = new GraphicSymbolTreeListBoxItem(Strings.All).WithSwappingIcons(Images.OpenFolder, Images.ClosedFolder);
        root.AddItem(_modelGraphicSymbols);
        root.AddItem(_programGraphicSymbols);

        _graphicSymbolTreeFilterProvider.SetTree(root);

        // UpdateRecent runs after the tree is built and fills _recent independently of it, with
        // separate view model instances.
        InitializeTree(_cache.Provide());
        UpdateRecent();

        // The recent node is shown first, then the "All" root.
        GraphicSymbolsHierarchy = new List<GraphicSymbolTreeListBoxItem> { _recent, root };
    }

    public IConcurrentGraphicSymbolViewModel SelectedGraphicSymbolData
    {
        get => _selectedGraphicSymbolData;
        set
        {
            lock (_syncRoot)
            {
                _selectedGraphicSymbolData = value;
                OnPropertyChanged();
            }
        }
    }

    public IReadOnlyList<GraphicSymbolTreeListBoxItem> GraphicSymbolsHierarchy { get; }

    public GraphicSymbolTreeListBoxItem SelectedGraphicSymbolTreeListBoxItem
    {
        get => _selectedGraphicSymbolTreeListBoxItem;
        set
        {
            lock (_syncRoot)
            {
                _selectedGraphicSymbolTreeListBoxItem = value;
                // The list is rebuilt before PropertyChanged fires, so handlers already see the
                // new FilteredGraphicSymbolDatas.
                UpdateGraphicSymbolDatas();
                OnPropertyChanged();
            }
        }
    }

    public IReadOnlyList<IConcurrentGraphicSymbolViewModel> FilteredGraphicSymbolDatas
    {
        get => _filteredGraphicSymbolDatas;
        private set
        {
            _filteredGraphicSymbolDatas = value;
            OnPropertyChanged();
        }
    }

    public string CategoryFilter
    {
        get => _graphicSymbolTreeFilterProvider.Filter;
        set
        {
            lock (_syncRoot)
            {
                Guard.ThrowIf.Argument.IsNull(value);

                _graphicSymbolTreeFilterProvider.Filter = value;
                // The list is rebuilt from the currently selected node.
                UpdateGraphicSymbolDatas();
            }
        }
    }

    public string GraphicSymbolFilter
    {
        get => _graphicSymbolFilter;
        set
        {
            lock (_syncRoot)
            {
                Guard.ThrowIf.Argument.IsNull(value);

                _graphicSymbolFilter = value;
                // An empty filter keeps every entry, because Contains with an empty string is
                // true.
                FilteredGraphicSymbolDatas = FilterGraphicSymbolDatas();
            }
        }
    }

    private void InitializeTree(IReadOnlyList<GraphicSymbolData> graphicSymbols)
    {
        foreach (var graphicSymbolData in graphicSymbols)
            AddTreeElement(graphicSymbolData);
    }

    private void AddTreeElement(GraphicSymbolData graphicSymbolData)
    {
        // The branch is decided from the symbol's path and does not depend on its hierarchy
        // string.
        var node = _folderProvider.IsModelGraphicSymbol(graphicSymbolData.Path.Path) ? _modelGraphicSymbols : _programGraphicSymbols;

        // For example, "Pumps/Valves" gives ["Pumps", "Valves"], and an empty hierarchy gives a
        // single empty segment, so such a symbol lands in a node with an empty name.
        var hierarchy = graphicSymbolData.Hierarchy.Split("/");
        Guard.ThrowIf.Variable.IsNull(hierarchy, "hierarchy");

        for (var index = 0; index < hierarchy.Length; index++)
        {
            var path = hierarchy[index];
            Guard.ThrowIf.Variable.IsNull(path);

            // Adding and removal both match category names with case-sensitive invariant
            // comparison. Two names differing only in case therefore get separate nodes, and
            // removal walks into the matching one.
            var existedNode = node.Items.FirstOrDefault(item => string.Equals(item.Name.Text, path, StringComparison.InvariantCulture));
            if (existedNode is null)
            {
                var newNode = new GraphicSymbolTreeListBoxItem(path);

                // The last segment is the leaf and gets a fixed open-folder icon; intermediate
                // nodes get icons that swap with the expanded state.
                if (index == hierarchy.Length - 1)
                {
                    newNode.Icon = Images.OpenFolder;
                }
                else
                {
                    newNode.WithSwappingIcons(Images.OpenFolder, Images.ClosedFolder);
                }
                node.AddItem(newNode);
                node = newNode;
            }
            else
            {
                node = existedNode;
            }
        }

        // A symbol whose Path already exists in this leaf is skipped, so a re-add after a failed
        // removal does not duplicate it.
        if (node.GraphicSymbols.Any(s => s.Data.Path.Equals(graphicSymbolData.Path)))
            return;

        node.GraphicSymbols.Add(_graphicSymbolViewModelFactory.Create(_lifetime, graphicSymbolData));
    }

    private void SetGraphicSymbolDatas(IEnumerable<IConcurrentGraphicSymbolViewModel> graphicSymbolDatas)
    {
        // Sorted by hierarchy string, then by filename within the same hierarchy.
        _graphicSymbolDatas = graphicSymbolDatas
            .OrderBy(graphicSymbolViewModel => graphicSymbolViewModel.Data.Hierarchy)
            .ThenBy(graphicSymbolViewModel => graphicSymbolViewModel.Data.Path.Filename)
            .ToList();

        FilteredGraphicSymbolDatas = FilterGraphicSymbolDatas();
    }

    /// <summary>
    /// Adds a view model to _recent for every stored path the cache still knows, and writes the
    /// list back without the paths it no longer knows.
    /// </summary>
    private void UpdateRecent()
    {
        var toRemove = new List<string>();

        var rawRecent = _userDataManager.GetRecentGraphicSymbols();
        foreach (var r in rawRecent.ToReadOnly())
        {
            if (_cache.TryGetGraphicSymbolByPath(r, out var gs))
            {
                _recent.GraphicSymbols.Add(_graphicSymbolViewModelFactory.Create(_lifetime, gs));
            }
            else
            {
                // Misses are collected here and removed after the loop, so the list being
                // enumerated is not changed.
                toRemove.Add(r);
            }
        }

        rawRecent.RemoveRange(toRemove);
        _userDataManager.SetRecentGraphicSymbols(rawRecent);
    }

    public void Save()
    {
        lock (_syncRoot)
        {
            if (_selectedGraphicSymbolData == null)
                return;

            var saved = _conflictResolver.SaveGraphicSymbolData(_selectedGraphicSymbolData.Data);

            // If the resolver returns null, the selection field is cleared without a
            // PropertyChanged notification, and nothing is added to recent.
            if (saved is null)
            {
                _selectedGraphicSymbolData = null;
                return;
            }

            // If the instance is a ConcurrentGraphicSymbolViewModel and the saved hierarchy
            // differs, this assignment publishes GraphicSymbolHierarchyChangedEventArgs, which
            // reaches this class's OnRaise handler.
            _selectedGraphicSymbolData.Data = saved;
            OnPropertyChanged(nameof(SelectedGraphicSymbolData));

            SaveRecent();
        }
    }

    private void SaveRecent()
    {
        if (_selectedGraphicSymbolData != null)
        {
            // Appends the saved path to the stored recent list and then empties the in-memory
            // recent node.
            var recent = _userDataManager.GetRecentGraphicSymbols();
            recent.Add(_selectedGraphicSymbolData.Data.Path.Path);
            _userDataManager.SetRecentGraphicSymbols(recent);
            _recent.GraphicSymbols.Clear();
        }
    }

    private void UpdateGraphicSymbolDatas()
    {
        // With no selected node, both lists become empty.
        if (_selectedGraphicSymbolTreeListBoxItem is null)
        {
            SetGraphicSymbolDatas(new List<IConcurrentGraphicSymbolViewModel>());
            return;
        }

        var viewModels = GetGraphicSymbols(_selectedGraphicSymbolTreeListBoxItem);
        SetGraphicSymbolDatas(viewModels);
    }

    private IReadOnlyList<IConcurrentGraphicSymbolViewModel> GetGraphicSymbols(GraphicSymbolTreeListBoxItem selectedGraphicSymbolTreeListBoxItem)
    {
        var result = new List<IConcurrentGraphicSymbolViewModel>();

        // Although named q, this is a stack, so the walk is depth-first pre-order: a node's own
        // symbols come first, then each child's subtree in child order.
        var q = new Stack<GraphicSymbolTreeListBoxItem>();
        q.Push(selectedGraphicSymbolTreeListBoxItem);

        while (q.Any())
        {
            var current = q.Pop();
            Guard.ThrowIf.Variable.IsNull(current);

            // Children are pushed in reverse so that the first child is popped first; for children
            // [C1, C2], C1's subtree is collected before C2's.
            for (var i = current.Items.Count - 1; i >= 0; i--)
                q.Push(current.Items[i]);

            result.AddRange(current.GraphicSymbols);
        }

        return result;
    }

    private IReadOnlyList<IConcurrentGraphicSymbolViewModel> FilterGraphicSymbolDatas()
    {
        // This is a case-insensitive substring match on the symbol name only.
        return _graphicSymbolDatas.Where(d => d.Data.Name.Contains(_graphicSymbolFilter, StringComparison.OrdinalIgnoreCase)).ToList();
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    /// <summary>
    /// Moves each changed symbol: it is removed from the node at its old hierarchy, then added at
    /// its current one. The list is rebuilt once for the whole pack.
    /// </summary>
    public Task OnRaise(EventPack<GraphicSymbolHierarchyChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        foreach (var eventMessage in pack)
        {
            // The branch is chosen from the current path, because the event carries only the old
            // hierarchy, not an old path.
            var root = _folderProvider.IsModelGraphicSymbol(eventMessage.EventArgs.Data.Path.Path) ? _modelGraphicSymbols : _programGraphicSymbols;
            RemoveElementFromTree(root, eventMessage.EventArgs.OldHierarchy, eventMessage.EventArgs.Data.Path.Path);
            AddTreeElement(eventMessage.EventArgs.Data);
        }

        UpdateGraphicSymbolDatas();

        return Task.CompletedTask;
    }

    public Task OnRaise(EventPack<GraphicSymbolDataInMemoryCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        foreach (var eventMessage in pack)
        {
            var args = eventMessage.EventArgs;

            // The old location is removed only when both its hierarchy and its path are known. A
            // null Data means nothing is re-added, so such a message only removes.
            if (args.OldHierarchy != null && args.OldPath != null)
            {
                var root = _folderProvider.IsModelGraphicSymbol(args.OldPath) ? _modelGraphicSymbols : _programGraphicSymbols;
                RemoveElementFromTree(root, args.OldHierarchy, args.OldPath);
            }

            if (args.Data != null)
            {
                AddTreeElement(args.Data);
            }
        }

        UpdateGraphicSymbolDatas();

        return Task.CompletedTask;
    }

    /// <summary>
    /// Walks the category path from the branch root, removes the symbol with an exactly matching
    /// path, and then deletes every node on that path left with no children and no symbols.
    /// </summary>
    private void RemoveElementFromTree(GraphicSymbolTreeListBoxItem root, string hierarchy, string path)
    {
        var node = root;

        var categories = hierarchy.Split("/");
        Guard.ThrowIf.Variable.IsNull(categories, "categories");

        var stack = new Stack<GraphicSymbolTreeListBoxItem>();
        stack.Push(root);

        // If any segment is missing, the method returns without changing anything.
        foreach (var category in categories)
        {
            var existed = node.Items.FirstOrDefault(s => string.Equals(s.Name.Text, category, StringComparison.InvariantCulture));
            if (existed is null)
                return;

            node = existed;
            stack.Push(node);
        }

        var graphicSymbolData = node.GraphicSymbols.FirstOrDefault(s => string.Equals(path, s.Data.Path.Path, StringComparison.Ordinal));
        if (graphicSymbolData != null)
            node.GraphicSymbols.Remove(graphicSymbolData);


        // Pruning goes from the leaf upward. For "A/B", an emptied B is removed from A, and then A
        // is removed too if it is also empty.
        while (stack.Any())
        {
            var currentNode = stack.Pop();
            Guard.ThrowIf.Variable.IsNull(currentNode);

            // The branch root is at the bottom of the stack and is never removed, so the Peek
            // below always finds a parent.
            if (currentNode.Equals(root))
                break;

            if (!currentNode.Items.IsEmpty() || !currentNode.GraphicSymbols.IsEmpty())
                continue;

            var parent = stack.Peek();
            Guard.ThrowIf.Variable.IsNull(parent);

            parent.Remove(currentNode);
        }
    }
}
