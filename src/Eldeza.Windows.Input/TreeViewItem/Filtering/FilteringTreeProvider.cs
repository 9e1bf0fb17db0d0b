/*
 * Filters a tree of FilteringTreeViewItemNode by a case-insensitive name substring, computing a
 * result for every node before applying it. A full pass (InvokeFilter) first walks the tree
 * post-order to compute each node's Own result, which depends on its children's Own results. It
 * then walks breadth-first to compute Total, which lifts a node to VisibleWithAllChildren when its
 * parent's Total is that. Finally it lets each node filter its children with predicates that read
 * these stored results. When built to follow tree structure, TreeStructureChanged events record
 * changed parents and drop removed subtrees, and InvokeFilterIncrementally recomputes only the
 * affected nodes, falling back to a full pass when it cannot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.CollectionsObjectPools;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.Windows.Input.TreeViewItem.Filtering;

#nullable enable

public class FilteringTreeProvider<T> : Prisarix.Common.Extensions.Notifier, IFilterProvider where T : FilteringTreeViewItemNode 
{
    /// <summary>
    /// Per-node record: Parent is the parent the node was reached through, Own is the result from
    /// the node itself and its children's Own results, and Total is Own lifted to
    /// VisibleWithAllChildren by the parent's Total unless IVisibilityProvider hides the node.
    /// </summary>
    private readonly record struct NodeFiltration(
            FilteringTreeViewItemNode Parent,
            PreFiltrationResult Own,
            PreFiltrationResult Total);

    /// <summary>
    /// Holds entries only for descendants of the roots; roots themselves are never added, so
    /// lookups for a root fail.
    /// </summary>
    private readonly Dictionary<FilteringTreeViewItemNode, NodeFiltration> _nodeFiltrations = new();
    /// <summary>
    /// Parents reported by TreeStructureChanged since the last pass; the next incremental pass
    /// consumes them, and any pass clears them.
    /// </summary>
    private readonly HashSet<FilteringTreeViewItemNode> _parentsWithChangedChildren = new();

    private IFilteredList<T>? _treeRoots;
    private string _filter = string.Empty;
    private T? _root;
    /// <summary>
    /// Non-null only after a full pass that followed tree structure and found no node under two
    /// different parents; null forces InvokeFilterIncrementally into a full pass.
    /// </summary>
    private T? _incrementalBaselineRoot;
    /// <summary>
    /// Whether the root had visible children after the last pass, so the root is auto-expanded only
    /// when it first gains some.
    /// </summary>
    private bool _rootHasVisibleChildren;

    private readonly bool _followsTreeStructure;
    
    /// <summary>
    /// Delegates are created once so every pass and the event subscription reuse the same instance
    /// instead of converting the method group again.
    /// </summary>
    private readonly Predicate<FilteringTreeViewItemNode> _filterNode;
    private readonly Predicate<FilteringTreeViewItemNode> _filterRoot;
    private readonly Predicate<FilteringTreeViewItemNode> _hasVisibleChild;
    private readonly EventHandler<TreeStructureChangedEventArgs> _onTreeStructureChanged;
    
    public FilteringTreeProvider() : this(false) {}

    public FilteringTreeProvider(bool followsTreeStructure)
    {
        _followsTreeStructure = followsTreeStructure;
        _filterNode = FilterNode;
        _filterRoot = FilterRoot;
        _hasVisibleChild = HasVisibleChild;
        _onTreeStructureChanged = OnTreeStructureChanged;
    }

    /// <summary>
    /// Setting it runs a full filter pass before raising the change notification, so handlers see
    /// updated results.
    /// </summary>
    public string Filter
    {
        set
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(value, nameof (value));

            _filter = value;

            InvokeFilter();

            OnPropertyChanged(nameof(Filter));
        }

        get => _filter;
    }

    /// <summary>
    /// Detaches first so the old root's subscription and all stored results are dropped; filtering
    /// isn't rerun here, so results stay empty until InvokeFilter is called.
    /// </summary>
    public void SetTree(T root)
    {
        DetachRoot();

        if (root == null)
        {
            _treeRoots = null;
            return;
        }

        // The single root goes into a list wrapper so it takes the same IFilteredList path as
        // multi-root trees.
        WrapRootIgnoreFilterList<T> list = new WrapRootIgnoreFilterList<T>(root);
        _treeRoots = list;

        AttachRoot(root);
    }

    /// <summary>
    /// No root is attached here, so no structure events are followed, and every incremental call
    /// falls back to a full pass.
    /// </summary>
    public void SetTree(IObservableFilteredListStorage<T> tree)
    {
        DetachRoot();
        _treeRoots = tree;
    }

    public void InvokeFilter()
    {
        // Both collections are cleared so nothing from a previous filter text or tree survives.
        _nodeFiltrations.Clear();
        _parentsWithChangedChildren.Clear();

        IFilteredList<T>? treeRoots = _treeRoots;
        if (treeRoots == null)
            return;

        // Prefiltering works on the unfiltered view so nodes hidden by the previous pass are
        // evaluated again.
        IReadOnlyList<FilteringTreeViewItemNode> roots = treeRoots.NotFilteredListView;
        
        bool rootIsSame = PreFilterTree(roots);
        FilterTree(treeRoots);
        // Incremental updates are enabled only when the structure is followed and no node was
        // found under two parents, because each entry records just one parent.
        _incrementalBaselineRoot = _followsTreeStructure && rootIsSame ? _root : default;
        _rootHasVisibleChildren = _root is { VisibleChildren.Count: > 0 };
    }

    /// <summary>
    /// Takes nodes whose own match may have changed; structural changes come from the recorded
    /// events instead.
    /// </summary>
    public void InvokeFilterIncrementally(IReadOnlyCollection<FilteringTreeViewItemNode> changedNodes)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(changedNodes, nameof(changedNodes));

        T? root = _incrementalBaselineRoot;
        if (root == null || !TryFilterChangedNodes(root, changedNodes))
        {
            InvokeFilter();
            return;
        }

        // Cleared only on success, since the full-pass fallback clears it itself.
        _parentsWithChangedChildren.Clear();
    }

    /// <summary>
    /// The root is shown if its name matches or it represents any child items; no stored child
    /// results exist for it.
    /// </summary>
    protected virtual PreFiltrationResult FilterRootInternal(FilteringTreeViewItemNode root)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(root, nameof(root));
        
        return DefaultFilter(root, static node => node.RepresentedChildrenItems.Any());
    }

    protected virtual PreFiltrationResult FilterNodeInternal(
        FilteringTreeViewItemNode node, 
        Predicate<FilteringTreeViewItemNode> hasFilteredChild)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(hasFilteredChild, nameof(hasFilteredChild));
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(node, nameof(node));

        return DefaultFilter(node, hasFilteredChild);
    }

    /// <summary>
    /// All Own results must exist before any Total is computed, since Own reads children's Own and
    /// Total reads the parent's Total.
    /// </summary>
    private bool PreFilterTree(IReadOnlyList<FilteringTreeViewItemNode> roots)
    {
        bool rootIsTheSame = CalculateOwnResults(roots);
        CalculateTotalResults(roots);
        
        return rootIsTheSame;
    }

    private bool CalculateOwnResults(IReadOnlyList<FilteringTreeViewItemNode> roots)
    {
        using PooledObjectHandler<Stack<(FilteringTreeViewItemNode Node, FilteringTreeViewItemNode Parent, bool secondPass)>> obj = StackPool<(FilteringTreeViewItemNode Node, FilteringTreeViewItemNode Parent, bool secondPass)>.Instance.GetHandler(out Stack<(FilteringTreeViewItemNode Node, FilteringTreeViewItemNode Parent, bool secondPass)> stack);
        
        // Starts from the roots' children because roots get no entries.
        foreach (FilteringTreeViewItemNode node in roots.ToReadOnly())
        foreach (FilteringTreeViewItemNode child in node.Children.ToReadOnly())
            stack.Push((child, node, false));
        
        return CalculateOwnResults(stack, null);
    }
    
    /// <summary>
    /// Iterative post-order walk: each node is pushed again as a second-pass marker before its
    /// children, so all its descendants are stored before the node is evaluated and HasVisibleChild
    /// can read their Own results. Own and Total start equal; Total is settled later. Returns false
    /// when a node already has an entry with a different parent, meaning it was reached through two
    /// parents. calculatedNodes, when given, receives the nodes in this post-order.
    /// </summary>
    private bool CalculateOwnResults(
        Stack<(FilteringTreeViewItemNode Node, FilteringTreeViewItemNode Parent, bool secondPass)> stack, 
        List<FilteringTreeViewItemNode>? calculatedNodes)
    {
        bool parentsAreTheSame = true;
        while (stack.TryPop(out var current))
        {
            if (current.secondPass)
            {
                // Checked before the entry is overwritten, since afterwards the old parent is
                // gone.
                if (IsRecordedUnderOtherParent(current.Node, current.Parent))
                    parentsAreTheSame = false;
                
                PreFiltrationResult filterResult = FilterNodeInternal(current.Node, _hasVisibleChild);
                _nodeFiltrations[current.Node] = new NodeFiltration(current.Parent, filterResult, filterResult);
                calculatedNodes?.Add(current.Node);
                continue;
            }
            
            stack.Push((current.Node, current.Parent, true));

            for (int i = 0; i < current.Node.Children.Count; i++)
                stack.Push((current.Node.Children[i], current.Node, false));
        }
        
        return parentsAreTheSame;
    }

    /// <summary>
    /// Breadth-first so a parent's Total is final before any child reads it, and a match cascades
    /// down level by level. Example: with filter "ab", node "Tab" is VisibleWithAllChildren; its
    /// child "x" with Own Hidden gets Total VisibleWithAllChildren, and so does the grandchild one
    /// level later.
    /// </summary>
    private void CalculateTotalResults(IReadOnlyList<FilteringTreeViewItemNode> roots)
    {
        using PooledObjectHandler<Queue<FilteringTreeViewItemNode>> obj = QueuePool<FilteringTreeViewItemNode>.Instance.GetHandler(out Queue<FilteringTreeViewItemNode> queue);
        
        foreach (FilteringTreeViewItemNode node in roots.ToReadOnly())
        foreach (FilteringTreeViewItemNode child in node.Children.ToReadOnly())
            queue.Enqueue(child);
        
        while (queue.TryDequeue(out FilteringTreeViewItemNode? node))
        {
            NodeFiltration filtration = _nodeFiltrations[node];
            PreFiltrationResult newTotalResult = CalculateTotalResult(node, in filtration);
            
            // Entries are rewritten only when Total differs, since Own and Total start equal.
            if (newTotalResult != filtration.Total)
                _nodeFiltrations[node] = filtration with { Total = newTotalResult };
            
            for (int i = 0; i < node.Children.Count; i++)
                queue.Enqueue(node.Children[i]);
        }
    }
    
    /// <summary>
    /// Own VisibleWithAllChildren is kept; a node that IVisibilityProvider reports as not visible
    /// keeps Own and isn't lifted; otherwise the parent's Total decides. A parent without an entry,
    /// such as a root, leaves Own unchanged.
    /// </summary>
    private PreFiltrationResult CalculateTotalResult(FilteringTreeViewItemNode node, in NodeFiltration filtration)
    {
        if (filtration.Own == PreFiltrationResult.VisibleWithAllChildren)
            return PreFiltrationResult.VisibleWithAllChildren;
        
        if (node is IVisibilityProvider { IsVisible: false })
            return filtration.Own;
        
        return _nodeFiltrations.TryGetValue(filtration.Parent, out NodeFiltration parentFiltration) 
               && parentFiltration.Total == PreFiltrationResult.VisibleWithAllChildren 
            ? PreFiltrationResult.VisibleWithAllChildren
            : filtration.Own;
    }
    
    /// <summary>
    /// Works in four steps: record subtrees newly added under changed parents, recompute Own upward
    /// from changed nodes and parents, recompute Total downward, then refilter only the parents
    /// whose visible children changed. Returns false, so the caller runs a full pass, when a new
    /// node is already recorded under another parent.
    /// </summary>
    private bool TryFilterChangedNodes(T root, IReadOnlyCollection<FilteringTreeViewItemNode> changedNodes)
    {
        using PooledObjectHandler<Stack<(FilteringTreeViewItemNode Node, FilteringTreeViewItemNode Parent, bool secondPass)>> newNodesHandler = StackPool<(FilteringTreeViewItemNode Node, FilteringTreeViewItemNode Parent, bool secondPass)>.Instance.GetHandler(out Stack<(FilteringTreeViewItemNode Node, FilteringTreeViewItemNode Parent, bool secondPass)> newChildren);
        using PooledObjectHandler<List<FilteringTreeViewItemNode>> newListHandler = ListPool<FilteringTreeViewItemNode>.Instance.GetHandler(out List<FilteringTreeViewItemNode> newNodes);
        using PooledObjectHandler<Stack<FilteringTreeViewItemNode>> stackHandler = StackPool<FilteringTreeViewItemNode>.Instance.GetHandler(out Stack<FilteringTreeViewItemNode> nodesToRecalculate);
        using PooledObjectHandler<Queue<FilteringTreeViewItemNode>> queueHandler = QueuePool<FilteringTreeViewItemNode>.Instance.GetHandler(out Queue<FilteringTreeViewItemNode> nodesToRecalculateTotal);
        using PooledObjectHandler<List<FilteringTreeViewItemNode>> changedListHandler = ListPool<FilteringTreeViewItemNode>.Instance.GetHandler(out List<FilteringTreeViewItemNode> nodesWithChangedTotal);
        using PooledObjectHandler<HashSet<FilteringTreeViewItemNode>> hashSetHandler = HashSetPool<FilteringTreeViewItemNode>.Instance.GetHandler(out HashSet<FilteringTreeViewItemNode> parentsToRefilter);

        foreach (FilteringTreeViewItemNode parent in _parentsWithChangedChildren)
        {
            bool isRoot = parent == root;
            // Parents without an entry were never filtered or were removed with a subtree, so they
            // are skipped; the root has no entry but is still handled.
            if (!isRoot && !_nodeFiltrations.ContainsKey(parent))
                continue;

            // Only parents that gained children need their child list refiltered here; removals
            // surface later through changed Own results.
            if (PushNewChildren(parent, newChildren))
                parentsToRefilter.Add(parent);

            // The parent's own result may change because its child set changed; the root is left
            // out because it has no entry to update.
            if (!isRoot)
                nodesToRecalculate.Push(parent);
        }

        // The post-order walk over new subtrees stores their Own results before anything reads
        // them.
        if (!CalculateOwnResults(newChildren, newNodes))
            return false;
        
        foreach (FilteringTreeViewItemNode changedNode in changedNodes)
        {
            if (!_nodeFiltrations.ContainsKey(changedNode))
                continue;

            nodesToRecalculate.Push(changedNode);
            nodesToRecalculateTotal.Enqueue(changedNode);
        }
        
        // Runs before new nodes are queued, so nodes whose Own changed come first in the Total
        // queue.
        RecalculateOwnResults(root, nodesToRecalculate, nodesToRecalculateTotal);

        // New nodes still have Total equal to Own and need their parent's Total applied.
        for (int i = 0; i < newNodes.Count; i++)
            nodesToRecalculateTotal.Enqueue(newNodes[i]);

        RecalculateTotalResults(nodesToRecalculateTotal, nodesWithChangedTotal, parentsToRefilter);
        ApplyChangedResults(root, newNodes, nodesWithChangedTotal, parentsToRefilter);
        
        return true;
    }
    
    /// <summary>
    /// A child counts as new unless its entry names this parent, so a child moved here from another
    /// parent is pushed again. Returns whether any child was pushed.
    /// </summary>
    private bool PushNewChildren(
        FilteringTreeViewItemNode parent,
        Stack<(FilteringTreeViewItemNode Node, FilteringTreeViewItemNode Parent, bool secondPass)> newChildren)
    {
        bool wasAnyNewChild = false;
        for (int i = 0; i < parent.Children.Count; i++)
        {
            FilteringTreeViewItemNode child = parent.Children[i];
            if (_nodeFiltrations.TryGetValue(child, out NodeFiltration filtration) && filtration.Parent == parent)
                continue;
            
            newChildren.Push((child, parent, false));
            wasAnyNewChild = true;
        }
        
        return wasAnyNewChild;
    }

    private bool IsRecordedUnderParent(FilteringTreeViewItemNode node, FilteringTreeViewItemNode parent)
    {
        return _nodeFiltrations.TryGetValue(node, out NodeFiltration filtration) && filtration.Parent == parent;
    }

    private bool IsRecordedUnderOtherParent(FilteringTreeViewItemNode node, FilteringTreeViewItemNode parent)
    {
        return _nodeFiltrations.TryGetValue(node, out NodeFiltration filtration) && filtration.Parent != parent;
    }
    
    /// <summary>
    /// Walks upward. A node whose Own is unchanged stops the walk, and a changed one is queued for
    /// Total. Only a switch between shown and hidden pushes the parent, because HasVisibleChild
    /// depends only on whether children are shown. Example: Hidden to Visible re-evaluates the
    /// parent, while Visible to VisibleWithAllChildren stops. Nodes without entries, such as
    /// removed ones, are skipped.
    /// </summary>
    private void RecalculateOwnResults(
        FilteringTreeViewItemNode root, 
        Stack<FilteringTreeViewItemNode> nodesToRecalculate, 
        Queue<FilteringTreeViewItemNode> nodesToRecalculateTotal)
    {
        while (nodesToRecalculate.TryPop(out FilteringTreeViewItemNode? node))
        {
            if (!_nodeFiltrations.TryGetValue(node, out NodeFiltration filtration))
                continue;

            PreFiltrationResult result = FilterNodeInternal(node, _hasVisibleChild);
            
            if (result == filtration.Own)
                continue;
            
            _nodeFiltrations[node] = filtration with { Own = result };
            nodesToRecalculateTotal.Enqueue(node);
            
            if (IsShown(result) == IsShown(filtration.Own))
                continue;
            
            if (filtration.Parent != root)
                nodesToRecalculate.Push(filtration.Parent);
        }
    }
    
    /// <summary>
    /// Walks downward. A changed Total is recorded for expansion, and a change in shown state marks
    /// the parent for refiltering its children. Gaining or losing VisibleWithAllChildren requeues
    /// the children, because their Total inherits from it.
    /// </summary>
    private void RecalculateTotalResults(
        Queue<FilteringTreeViewItemNode> nodesToRecalculateTotal, 
        List<FilteringTreeViewItemNode> nodesWithChangedTotal, 
        HashSet<FilteringTreeViewItemNode> parentsToRefilter)
    {
        while (nodesToRecalculateTotal.TryDequeue(out FilteringTreeViewItemNode? node))
        {
            if (!_nodeFiltrations.TryGetValue(node, out NodeFiltration filtration))
                continue;
            
            PreFiltrationResult newTotalResult = CalculateTotalResult(node, in filtration);

            if (newTotalResult == filtration.Total)
                continue;
            
            _nodeFiltrations[node] = filtration with { Total = newTotalResult };
            nodesWithChangedTotal.Add(node);
            
            if (IsShown(newTotalResult) != IsShown(filtration.Total))
                parentsToRefilter.Add(filtration.Parent);
            
            if (newTotalResult == PreFiltrationResult.VisibleWithAllChildren || filtration.Total == PreFiltrationResult.VisibleWithAllChildren)
                for (int i = 0; i < node.Children.Count; i++)
                    nodesToRecalculateTotal.Enqueue(node.Children[i]);
        }
    }
    
    /// <summary>
    /// New nodes get their children filtered and their highlight text set here, then leave the
    /// parent set so they aren't filtered twice. The root is re-evaluated when its children
    /// changed, so a matching root has its inner items marked visible. Expansion happens only with
    /// a non-empty filter.
    /// </summary>
    private void ApplyChangedResults(
        FilteringTreeViewItemNode root,
        List<FilteringTreeViewItemNode> newNodes,
        List<FilteringTreeViewItemNode> nodesWithChangedTotal,
        HashSet<FilteringTreeViewItemNode> parentsToRefilter)
    {
        for (int i = 0; i < newNodes.Count; i++)
        {
            FilteringTreeViewItemNode node = newNodes[i];
            node.FilterChildren(_filterNode);
            node.VisualStyleProvider.HighlightingText = Filter;
            
            parentsToRefilter.Remove(node);
        }
        
        foreach (FilteringTreeViewItemNode node in parentsToRefilter)
            node.FilterChildren(_filterNode);

        // The return value is unused; only the side effect of marking inner items visible matters.
        if (parentsToRefilter.Contains(root))
            FilterRoot(root);
        
        bool hasVisibleChildren = root.VisibleChildren.Count > 0;
        
        if (Filter.Length > 0)
        {
            ExpandVisibleNodes(newNodes);
            ExpandVisibleNodes(nodesWithChangedTotal);

            // Expands the root only on the change from no visible children to some, so a root
            // already showing children isn't re-expanded on each incremental pass.
            if (hasVisibleChildren && !_rootHasVisibleChildren)
                root.IsExpanded = true;
        }
        
        _rootHasVisibleChildren = hasVisibleChildren;
    }

    /// <summary>
    /// Expands only nodes shown because of a matching descendant (Total Visible), not nodes that
    /// match or inherit a match. The indexer requires every listed node to have an entry.
    /// </summary>
    private void ExpandVisibleNodes(List<FilteringTreeViewItemNode> nodes)
    {
        for (int i = 0; i < nodes.Count; i++)
        {
            FilteringTreeViewItemNode node = nodes[i];
            if (_nodeFiltrations[node].Total == PreFiltrationResult.Visible)
                node.IsExpanded = true;
        }
    }
    
    /// <summary>
    /// Every node is visited after all its descendants. Each filters its children with FilterNode
    /// and gets the highlight text, and nodes shown only because of a match below them are
    /// expanded. Roots have no entry, so they are expanded when they end up with visible children.
    /// The roots list gets its filter last.
    /// </summary>
    private void FilterTree(IFilteredList<T> roots)
    {
        using PooledObjectHandler<Stack<(FilteringTreeViewItemNode Node, bool headerAdded)>> obj = StackPool<(FilteringTreeViewItemNode Node, bool headerAdded)>.Instance.GetHandler(out Stack<(FilteringTreeViewItemNode Node, bool headerAdded)> stackNodes);

        foreach (T node in roots.NotFilteredListView.ToReadOnly())
            stackNodes.Push((node, false));
        
        ProcessNodes(
            stackNodes,
            node =>
            {
                node.FilterChildren(_filterNode);
                node.VisualStyleProvider.HighlightingText = Filter;
                
                if (_nodeFiltrations.TryGetValue(node, out NodeFiltration filtration))
                {
                    if (filtration.Total == PreFiltrationResult.Visible && Filter.Length > 0)
                        node.IsExpanded = true;
                    return;
                }
                if (node.VisibleChildren.Count > 0 && Filter.Length > 0)
                    node.IsExpanded = true;
            });

        roots.Filter = _filterRoot;
    }

    /// <summary>
    /// Uses the same two-pass stack pattern as CalculateOwnResults: a node's action runs only after
    /// those of all its descendants.
    /// </summary>
    private void ProcessNodes(
        Stack<(FilteringTreeViewItemNode Node, bool headerAdded)> stackNodes,
        Action<FilteringTreeViewItemNode> nodeAction)
    {
        while (stackNodes.Any())
        {
            (FilteringTreeViewItemNode node, bool headerAdded) = stackNodes.Pop();
            if (headerAdded)
            {
                nodeAction.Invoke(node);
            }
            else
            {
                stackNodes.Push((node, true));

                for (int i = 0; i < node.Children.Count; i++)
                {
                    FilteringTreeViewItemNode child = node.Children[i];
                    stackNodes.Push((child, false));
                }
            }
        }
    }

    /// <summary>
    /// Used as the roots list filter; a matching root has all its inner items made visible.
    /// </summary>
    private bool FilterRoot(FilteringTreeViewItemNode treeViewItem)
    {
        PreFiltrationResult result = FilterRootInternal(treeViewItem);
        if (result == PreFiltrationResult.VisibleWithAllChildren)
            treeViewItem.SetInnerItemsAsVisible();

        return IsShown(result);
    }

    /// <summary>
    /// Passed to FilterChildren. Nodes with an entry use their stored Total. Others are evaluated
    /// on the spot, with RepresentedChildrenItems standing in for child results, and have their
    /// inner items made visible when they match.
    /// </summary>
    private bool FilterNode(FilteringTreeViewItemNode treeViewItem)
    {
        if (_nodeFiltrations.TryGetValue(treeViewItem, out NodeFiltration filtration))
            return IsShown(filtration.Total);
        
        PreFiltrationResult result = FilterNodeInternal(
            treeViewItem, 
            static node => node.RepresentedChildrenItems.Any());
        
        if (result == PreFiltrationResult.VisibleWithAllChildren)
            treeViewItem.SetInnerItemsAsVisible();

        return IsShown(result);
    }

    /// <summary>
    /// Reads the children's Own rather than their Total, because Total depends on this node's
    /// result and the lookup would be circular. A child without an entry counts as hidden.
    /// </summary>
    private bool HasVisibleChild(FilteringTreeViewItemNode treeViewItem)
    {
        foreach (FilteringTreeViewItemNode child in treeViewItem.Children.ToReadOnly())
        {
            if (_nodeFiltrations.TryGetValue(child, out NodeFiltration filtration) && IsShown(filtration.Own))
                return true;
        }
        
        return false;
    }

    private static bool IsShown(PreFiltrationResult result)
    {
        return result is PreFiltrationResult.Visible or PreFiltrationResult.VisibleWithAllChildren;
    }

    /// <summary>
    /// Subscribes only when following tree structure; without it, incremental updates never run.
    /// </summary>
    private void AttachRoot(T root)
    {
        _root = root;
        if (_followsTreeStructure)
            root.TreeStructureChanged += _onTreeStructureChanged;
    }

    /// <summary>
    /// Resets every piece of per-tree state so results from an old tree don't carry into the next
    /// one.
    /// </summary>
    private void DetachRoot()
    {
        if (_followsTreeStructure && _root != null)
            _root.TreeStructureChanged -= _onTreeStructureChanged;
        
        _root = _incrementalBaselineRoot = default;
        _rootHasVisibleChildren = false;
        _nodeFiltrations.Clear();
        _parentsWithChangedChildren.Clear();
    }

    /// <summary>
    /// Records the parent for the next incremental pass. A removed child drops its subtree's
    /// entries only if it is recorded under this parent, so a child already moved elsewhere keeps
    /// its entry.
    /// </summary>
    private void OnTreeStructureChanged(object? sender, TreeStructureChangedEventArgs eventArgs)
    {
        _parentsWithChangedChildren.Add(eventArgs.ChangedParent);
        
        foreach (FilteringTreeViewItemNode child in eventArgs.RemovedChildren)
        {
            if (!IsRecordedUnderParent(child, eventArgs.ChangedParent)) 
                continue;
                
            RemoveFiltrations(child);
        }
    }
    
    /// <summary>
    /// Depth-first removal that stops at nodes without entries. A child recorded under another
    /// parent is removed too and clears the baseline, so the next incremental call runs a full
    /// pass.
    /// </summary>
    private void RemoveFiltrations(FilteringTreeViewItemNode subtreeRoot)
    {
        using PooledObjectHandler<Stack<FilteringTreeViewItemNode>> obj = StackPool<FilteringTreeViewItemNode>.Instance.GetHandler(out Stack<FilteringTreeViewItemNode> stack);
        stack.Push(subtreeRoot);
        
        while (stack.TryPop(out FilteringTreeViewItemNode? node))
        {
            if (!_nodeFiltrations.Remove(node))
                continue;
            
            for (int i = 0; i < node.Children.Count; i++)
            {
                if (IsRecordedUnderOtherParent(node.Children[i], node))
                    _incrementalBaselineRoot = default;
                
                stack.Push(node.Children[i]);
            }
        }
    }

    /// <summary>
    /// Check order: being hidden by IVisibilityProvider wins, then a case-insensitive name match
    /// shows the node with all its children, then a visible child shows only the node. Example:
    /// with filter "ab", "Table" gives VisibleWithAllChildren, and "Row" with a matching child
    /// gives Visible.
    /// </summary>
    protected PreFiltrationResult DefaultFilter(
        FilteringTreeViewItemNode treeViewItem,
        Predicate<FilteringTreeViewItemNode> hasVisibleChild)
    {
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(hasVisibleChild, nameof(hasVisibleChild));
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(treeViewItem, nameof(treeViewItem));

        if (treeViewItem is IVisibilityProvider { IsVisible: false })
            return PreFiltrationResult.Hidden;
        
        if (treeViewItem.Name.Text.Contains(_filter, StringComparison.OrdinalIgnoreCase))
            return PreFiltrationResult.VisibleWithAllChildren;
        
        if (hasVisibleChild(treeViewItem))
            return PreFiltrationResult.Visible;

        return PreFiltrationResult.Hidden;
    }
}
