/*
 * Extends the WPF TreeView with its own selection: a reference-equality set of data items holds
 * the state, realized MultiSelectTreeViewItem containers mirror it through IsSelectedEx, and the
 * SelectedItems and SelectedItemEx dependency properties and their routed events publish it. Mouse
 * presses reach ChangeSelection either directly or through the built-in IsSelected change that
 * OnSelectedItemChanged catches, and Ctrl decides between toggling and replacing. Mutations open a
 * SelectionUpdatingSession, and only the outermost one copies the set into the properties and
 * raises the events when it is disposed. Property writes that come back in go through Reselect,
 * which stops when the set is unchanged.
 */
#nullable enable

namespace Eldeza.WPF.Controls.MultiSelectTreeView;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using Eldeza.Windows.Input.Extensions;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using TreeView = System.Windows.Controls.TreeView;
using TreeViewItem = System.Windows.Controls.TreeViewItem;

public sealed partial class MultiSelectTreeView : TreeView
{
    /// <summary>
    /// Defaults to Multiple, and each change runs OnSelectionModeChanged, which may drop the
    /// current selection.
    /// </summary>
    public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register(
        nameof(SelectionMode), typeof(SelectionMode), typeof(MultiSelectTreeView), new FrameworkPropertyMetadata(SelectionMode.Multiple, OnSelectionModeChanged));

    /// <summary>
    /// Built only when the item template is a HierarchicalDataTemplate. It follows the Items
    /// collection and is unhooked and rebuilt when the template or ItemsSource changes.
    /// </summary>
    private MultiSelectTreeHierarchy? _multiSelectTreeHierarchy;
    /// <summary>
    /// True while a SelectionUpdatingSession or UpdateSelectedItemsProperties is running. While it
    /// is set, UpdateSelectedItemsProperties returns at once, so nested mutations publish only once
    /// and property callbacks that lead back into Reselect cannot publish again.
    /// </summary>
    private bool _selectionUpdating;

    private static void OnSelectionModeChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
    {
        if (dependencyObject is MultiSelectTreeView multiSelectTreeView)
        {
            multiSelectTreeView.OnSelectionModeChanged((SelectionMode)eventArgs.NewValue);
        }
    }

    /// <summary>
    /// Switching to Single with two or more selected items clears them all, since none of them can
    /// be picked over the others. A single selected item is kept.
    /// </summary>
    private void OnSelectionModeChanged(SelectionMode newValue)
    {
        if (newValue == SelectionMode.Single && _selectedItems.Count > 1)
        {
            ClearSelection();
        }
    }

    public SelectionMode SelectionMode
    {
        get => (SelectionMode)GetValue(SelectionModeProperty);
        set => SetValue(SelectionModeProperty, value);
    }

    public static readonly DependencyProperty ContextMenuProviderProperty = DependencyProperty.Register(
        nameof(ContextMenuProvider), typeof(IContextMenuProvider), typeof(MultiSelectTreeView), new FrameworkPropertyMetadata(null));

    public IContextMenuProvider ContextMenuProvider
    {
        // An unset or null value falls back to DefaultContextMenuProvider.Instance.
        get => (IContextMenuProvider)GetValue(ContextMenuProviderProperty) ?? DefaultContextMenuProvider.Instance;
        set => SetValue(ContextMenuProviderProperty, value);
    }

    /// <summary>
    /// Two-way by default. UpdateSelectedItemsProperties writes it only in Single mode.
    /// </summary>
    public static readonly DependencyProperty SelectedItemExProperty = DependencyProperty.Register(
        nameof(SelectedItemEx), typeof(object), typeof(MultiSelectTreeView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemExChanged));

    private static void OnSelectedItemExChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
    {
        if (dependencyObject is MultiSelectTreeView multiSelectTreeView)
        {
            multiSelectTreeView.OnSelectedItemExChanged(eventArgs.NewValue);
        }
    }

    private void OnSelectedItemExChanged(object? newValue)
    {
        // Writing this property in any mode other than Single throws, and that includes a binding
        // that pushes a value in Multiple mode.
        ThrowIf.Precondition.Failed(SelectionMode == SelectionMode.Single, "SelectionMode != SelectionMode.Single");

        // Null means there is no selection, not that a null item is selected.
        if (newValue is null)
        {
            ClearSelection();
            return;
        }

        // When the value comes from UpdateSelectedItemsProperties it already matches the set, so
        // Reselect returns without doing anything.
        Reselect(new[] { newValue });
    }

    public object? SelectedItemEx
    {
        get => GetValue(SelectedItemExProperty);
        set => SetValue(SelectedItemExProperty, value);
    }

    public static readonly RoutedEvent SelectedItemExChangedEvent = EventManager.RegisterRoutedEvent(
        nameof(SelectedItemExChanged), RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(MultiSelectTreeView));

    [Category("Behavior")]
    public event RoutedPropertyChangedEventHandler<object?> SelectedItemExChanged
    {
        add
        {
            ThrowIf.Argument.IsNull(value, nameof(value));
            AddHandler(SelectedItemExChangedEvent, value);
        }
        remove
        {
            ThrowIf.Argument.IsNull(value, nameof(value));
            RemoveHandler(SelectedItemExChangedEvent, value);
        }
    }

    /// <summary>
    /// The default is a shared empty array. Each publish replaces the value with a new list copy,
    /// so the property never hands out the live set.
    /// </summary>
    public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register(
        nameof(SelectedItems), typeof(IReadOnlyList<object>), typeof(MultiSelectTreeView), new FrameworkPropertyMetadata(Array.Empty<object>(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemsChanged));

    private static void OnSelectedItemsChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
    {
        if (dependencyObject is MultiSelectTreeView multiSelectTreeView)
        {
            multiSelectTreeView.OnSelectedItemsChanged((IReadOnlyList<object>)eventArgs.NewValue);
        }
    }

    /// <summary>
    /// Writes from bindings or callers go to Reselect. Writes from UpdateSelectedItemsProperties
    /// hold the same items and end at its early return.
    /// </summary>
    private void OnSelectedItemsChanged(IReadOnlyList<object> newValue)
    {
        Reselect(newValue);
    }

    public IReadOnlyList<object> SelectedItems
    {
        get => (IReadOnlyList<object>)GetValue(SelectedItemsProperty);
        set
        {
            // Null is rejected, so an empty list is the way to clear the selection through this
            // property.
            ThrowIf.Argument.IsNull(value, nameof(value));
            SetValue(SelectedItemsProperty, value);
        }
    }

    public static readonly RoutedEvent SelectedItemsChangedEvent = EventManager.RegisterRoutedEvent(
        nameof(SelectedItemsChanged), RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<IReadOnlyList<object>>), typeof(MultiSelectTreeView));

    [Category("Behavior")]
    public event RoutedPropertyChangedEventHandler<IReadOnlyList<object>> SelectedItemsChanged
    {
        add
        {
            ThrowIf.Argument.IsNull(value, nameof(value));
            AddHandler(SelectedItemsChangedEvent, value);
        }
        remove
        {
            ThrowIf.Argument.IsNull(value, nameof(value));
            RemoveHandler(SelectedItemsChangedEvent, value);
        }
    }

    public static readonly DependencyProperty ToggleCommandProperty = DependencyProperty.Register(
        nameof(ToggleCommand), typeof(ICommand), typeof(MultiSelectTreeView), new PropertyMetadata(null));

    /// <summary>
    /// Run with a null parameter when Space is pressed in the tree.
    /// </summary>
    public ICommand ToggleCommand
    {
        get => (ICommand)GetValue(ToggleCommandProperty);
        set => SetValue(ToggleCommandProperty, value);
    }

    /// <summary>
    ///     A syntactic sugar for setting <see cref="SelectedItems" /> more easily with <see cref="IEnumerable{T}" />
    /// </summary>
    public void Reselect(IEnumerable<object> objects)
    {
        ThrowIf.Argument.IsNull(objects, nameof(objects));

        // Duplicates collapse by reference, so [a, a] counts as one item and passes the
        // Single-mode check below.
        var newSelectionSet = objects.ToHashSet(ReferenceEqualityComparer.Instance);
        // The same items in any order count as no change, so nothing is cleared and no events
        // fire. This also ends the round trip when the published properties are written back here.
        if (newSelectionSet.Count == _selectedItems.Count && newSelectionSet.All(o => _selectedItems.Contains(o)))
        {
            return;
        }

        if (SelectionMode == SelectionMode.Single)
        {
            ThrowIf.Precondition.Failed(newSelectionSet.Count <= 1, "newSelectionSet.Count > 1");
        }

        // This session makes ClearSelection's own session a nested one, so the clear and the new
        // selection are published together once, when this method returns.
        using var session = new SelectionUpdatingSession(this);
        // Clearing first unmarks every realized container, so only the containers matched below
        // end up marked.
        ClearSelection();
        // The selection was not empty, or the check above would have returned, so disposing the
        // session still publishes the now empty selection.
        if (newSelectionSet.IsEmpty())
        {
            return;
        }

        // Only realized containers are mapped, by reference like the selection. If two of them
        // carry the same DataContext, only the first is kept.
        var objectContainerMap = new Dictionary<object, MultiSelectTreeViewItem>(ReferenceEqualityComparer.Instance);
        // Collapsed subtrees are included because their containers may still be realized.
        foreach (MultiSelectTreeViewItem container in GetAliveTreeViewItems(true))
        {
            if (container.DataContext is not null)
            {
                objectContainerMap.TryAdd(container.DataContext, container);
            }
        }

        foreach (object o in newSelectionSet)
        {
            // Items without a realized container still go into the set. A container created later
            // can read its state from the published SelectedItems in OnHeaderChanged.
            _selectedItems.Add(o);
            if (objectContainerMap.TryGetValue(o, out var container))
            {
                container.IsSelectedEx = true;
            }
        }
    }

    public void ClearSelection()
    {
        // Returns before any session is opened, so clearing an already empty selection raises no
        // events.
        if (_selectedItems.Count == 0)
        {
            return;
        }

        using var session = new SelectionUpdatingSession(this);
        _selectedItems.Clear();
        // Every realized container is reset, collapsed ones included, not only those holding
        // selected items.
        var items = GetAliveTreeViewItems(true);
        foreach (MultiSelectTreeViewItem container in items)
        {
            container.IsSelectedEx = false;
        }
    }

    /// <summary>
    /// Adds one item, or in Single mode replaces the selection with it.
    /// </summary>
    public void AddToSelection(object @object)
    {
        ThrowIf.Argument.IsNull(@object, nameof(@object));
        if (_selectedItems.Contains(@object))
        {
            return;
        }

        // Opened before the Single-mode clear so the clear and the add are published as one
        // change. The return inside the loop still disposes it.
        using var session = new SelectionUpdatingSession(this);
        if (SelectionMode == SelectionMode.Single)
        {
            ClearSelection();
        }

        _selectedItems.Add(@object);
        var containers = GetAliveTreeViewItems(true);
        foreach (MultiSelectTreeViewItem container in containers)
        {
            // Containers are matched here with Equals on the item, and only the first match in
            // traversal order is marked.
            if (@object.Equals(container.DataContext))
            {
                container.IsSelectedEx = true;
                return;
            }
        }
    }

    public bool ContainerExist(object item)
    {
        ThrowIf.Argument.IsNull(item, nameof(item));
        var containers = GetAliveTreeViewItems(true);
        // Matches by reference, because both operands are typed object. Collapsed but realized
        // containers count.
        return containers.FirstOrDefault(i => i.DataContext == item) != null;
    }

    public bool TryGetTreeViewItem(object item, [MaybeNullWhen(false)] out MultiSelectTreeViewItem? treeViewItem)
    {
        ThrowIf.Argument.IsNull(item, nameof(item));
        // Null when no realized container holds this exact instance.
        treeViewItem = GetAliveTreeViewItems(true).FirstOrDefault(i => i.DataContext == item);
        return treeViewItem != null;
    }

    public void BringIntoViewIfContainerExist(object item)
    {
        ThrowIf.Argument.IsNull(item, nameof(item));
        var containers = GetAliveTreeViewItems(true);
        containers.FirstOrDefault(i => i.DataContext == item)?.BringIntoView();
    }

    public void BringIntoView(IReadOnlyList<int> indicesPath)
    {
        ThrowIf.Argument.IsNull(indicesPath, nameof(indicesPath));

        // An empty path returns without any lookup, and a path that resolves to no container is
        // ignored below.
        if (indicesPath.IsEmpty())
        {
            return;
        }

        var treeViewItem = GetTreeViewItemByIndex(this, indicesPath);
        treeViewItem?.BringIntoView();
    }

    /// <summary>
    /// Called for a container the user pressed, either from SetSelectedFromMouse or through
    /// OnSelectedItemChanged.
    /// </summary>
    internal void ChangeSelection(MultiSelectTreeViewItem container)
    {
        ThrowIf.Argument.IsNull(container, nameof(container));

        // Opened before the null check, so even a container without a DataContext ends with a
        // publish when the session is disposed.
        using var session = new SelectionUpdatingSession(this);

        var dataContext = container.DataContext;
        if (dataContext == null)
        {
            return;
        }

        // With Ctrl the container's mark is flipped. Without Ctrl the selection is replaced by
        // this one item.
        if (IsCtrlPressed())
        {
            // Read before any clearing, because in Single mode ClearSelection would reset the mark
            // and the toggle would always select. Example: a Ctrl-press on the one selected item
            // gives newValue false, so the tree ends up empty.
            var newValue = !container.IsSelectedEx;

            if (SelectionMode == SelectionMode.Single)
            {
                ClearSelection();
            }

            container.IsSelectedEx = newValue;
            if (newValue)
            {
                _selectedItems.Add(dataContext);
            }
            else
            {
                _selectedItems.Remove(dataContext);
            }
        }
        else
        {
            ClearSelection();
            container.IsSelectedEx = true;
            _selectedItems.Add(dataContext);
        }
    }

    /// <summary>
    /// The base handler is not called, so TreeView's own SelectedItemChanged routed event is not
    /// raised from here. The built-in IsSelected change only serves to route the press into
    /// ChangeSelection.
    /// </summary>
    protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
    {
        ThrowIf.Argument.IsNull(e, nameof(e));

        // Searches only expanded branches and matches the new item with Equals. When no container
        // matches, the selection stays as it is.
        var container = GetAliveTreeViewItems(false).FirstOrDefault(i => i.DataContext?.Equals(e.NewValue) == true);
        if (container != null)
        {
            ChangeSelection(container);
        }
    }

    /// <summary>
    /// Lets the provider rebuild its entries for the current published selection. If it ends up
    /// with no entries, the event is marked handled, which in WPF keeps the context menu from
    /// opening.
    /// </summary>
    protected override void OnContextMenuOpening(ContextMenuEventArgs eventArgs)
    {
        ThrowIf.Argument.IsNull(eventArgs, nameof(eventArgs));

        if (ContextMenuProvider == null)
        {
            return;
        }

        ContextMenuProvider.Invalidate(SelectedItems);

        if (ContextMenuProvider.ContextMenuItems.Count == 0)
        {
            eventArgs.Handled = true;
        }
    }

    /// <summary>
    /// MultiSelectTreeViewItem does not handle left presses itself, so they arrive here.
    /// </summary>
    protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
    {
        ThrowIf.Argument.IsNull(e, nameof(e));

        if (!TryGetTreeViewItemFromEvent(e, out var multiSelectTreeViewItem))
        {
            return; // let it bubble up
        }

        // The press still goes on to selection below, so a double-click both toggles expansion and
        // selects the item.
        if (e.ClickCount % 2 == 0) // expand with double-click
        {
            multiSelectTreeViewItem.IsExpanded = !multiSelectTreeViewItem.IsExpanded;
        }

        SetSelectedFromMouse(multiSelectTreeViewItem);
    }

    protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
    {
        ThrowIf.Argument.IsNull(e, nameof(e));

        if (!TryGetTreeViewItemFromEvent(e, out var multiSelectTreeViewItem))
        {
            return;
        }

        // Right-pressing an item that is already selected, with Ctrl down or with several items
        // selected, keeps the selection intact. OnContextMenuOpening then passes the whole
        // selection to the provider.
        if (multiSelectTreeViewItem.IsSelectedEx && (IsCtrlPressed() || IsThereMultiSelect()))
        {
            return; // let it bubble up
        }

        SetSelectedFromMouse(multiSelectTreeViewItem);
    }

    private bool IsThereMultiSelect()
    {
        return _selectedItems.Count > 1;
    }

    /// <summary>
    /// If WPF's own IsSelected is not yet set, setting it raises the built-in selection change that
    /// OnSelectedItemChanged turns into ChangeSelection. If it is already set, no such change would
    /// fire, so ChangeSelection is called directly. Example: clicking the same item twice takes the
    /// first branch and then the second.
    /// </summary>
    private void SetSelectedFromMouse(MultiSelectTreeViewItem multiSelectTreeViewItem)
    {
        if (!multiSelectTreeViewItem.IsSelected)
        {
            multiSelectTreeViewItem.Focus();
            multiSelectTreeViewItem.IsSelected = true;
        }
        else
        {
            ChangeSelection(multiSelectTreeViewItem);
        }
    }

    private static bool TryGetTreeViewItemFromEvent(RoutedEventArgs e, [MaybeNullWhen(false)] out MultiSelectTreeViewItem result)
    {
        // A Run is a text element rather than a visual, so its Parent is used as the starting
        // point for TryGetParentOfType.
        DependencyObject? dependencyObject = e.OriginalSource is Run run ? run.Parent : e.OriginalSource as DependencyObject;
        if (dependencyObject != null)
        {
            return dependencyObject.TryGetParentOfType(out result);
        }

        result = null;
        return false;
    }

    /// <summary>
    /// Child-collection tracking is rebuilt around the base call. The old hierarchy is unhooked
    /// from Items and dropped first, and a new one is built only when a template is set.
    /// </summary>
    protected override void OnItemTemplateChanged(DataTemplate oldItemTemplate, DataTemplate newItemTemplate)
    {
        if (_multiSelectTreeHierarchy != null)
        {
            if (Items is INotifyCollectionChanged notifyCollectionChanged)
            {
                notifyCollectionChanged.CollectionChanged -= _multiSelectTreeHierarchy.OnItemsChanged;
            }

            _multiSelectTreeHierarchy.UnsubscribeFromAll();
            _multiSelectTreeHierarchy = null;
        }

        base.OnItemTemplateChanged(oldItemTemplate, newItemTemplate);

        if (ItemTemplate != null && Items is INotifyCollectionChanged notifyCollectionChanged2)
        {
            // The template must be a HierarchicalDataTemplate whose ItemsSource is a Binding
            // without a converter. Any other template type fails this cast, and a missing binding
            // or a converter throws. Only the path string is passed on, so {Binding Children}
            // gives Children.
            var itemsSourceBinding = (Binding?)((HierarchicalDataTemplate)ItemTemplate).ItemsSource;
            ThrowIf.Variable.IsNull(itemsSourceBinding, nameof(itemsSourceBinding));
            ThrowIf.Precondition.Failed(itemsSourceBinding.Converter == null, "Converters are not supported");

            var itemsPath = itemsSourceBinding.Path.Path;
            _multiSelectTreeHierarchy = new MultiSelectTreeHierarchy(this, itemsPath);

            notifyCollectionChanged2.CollectionChanged += _multiSelectTreeHierarchy.OnItemsChanged;
        }
    }

    protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
    {
        // Clears first, while the old items' containers still exist, so they are unmarked and the
        // empty selection is published before the source changes.
        ClearSelection();

        // The same hierarchy object is kept. It is unhooked before the base call switches the
        // items and hooked to the new items after it.
        if (_multiSelectTreeHierarchy != null)
        {
            if (Items is INotifyCollectionChanged notifyCollectionChanged)
            {
                notifyCollectionChanged.CollectionChanged -= _multiSelectTreeHierarchy.OnItemsChanged;
            }

            _multiSelectTreeHierarchy.UnsubscribeFromAll();
        }

        base.OnItemsSourceChanged(oldValue, newValue);

        if (_multiSelectTreeHierarchy != null)
        {
            if (Items is INotifyCollectionChanged notifyCollectionChanged)
            {
                notifyCollectionChanged.CollectionChanged += _multiSelectTreeHierarchy.OnItemsChanged;
            }

            _multiSelectTreeHierarchy.SubscribeToAll();
        }
    }

    protected override bool IsItemItsOwnContainerOverride(object item)
    {
        // Generated containers are always MultiSelectTreeViewItem. GetAliveTreeViewItems skips
        // containers of any other type, so selection depends on this.
        return item is MultiSelectTreeViewItem;
    }

    protected override DependencyObject GetContainerForItemOverride()
    {
        return new MultiSelectTreeViewItem();
    }

    protected override AutomationPeer? OnCreateAutomationPeer()
    {
        // No peer is created while the shared automation setting is disabled.
        if (UiAutomationSettingsState.IsAutomationDisabled)
        {
            return null;
        }

        return new MultiSelectTreeViewAutomationPeer(this);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        ThrowIf.Argument.IsNull(e, nameof(e));
        // Space runs ToggleCommand and marks the key handled, but base key handling still runs
        // afterwards.
        if (e.Key == Key.Space)
        {
            ToggleCommand?.Execute(null);
            e.Handled = true;
        }

        base.OnKeyDown(e);
    }

    /// <summary>
    /// Publishes the set to the dependency properties and raises the change events. Outside the
    /// flag it runs from the outermost session's disposal.
    /// </summary>
    private void UpdateSelectedItemsProperties()
    {
        if (_selectionUpdating)
        {
            return;
        }

        // The old values are taken before writing so the events can carry both the old and the new
        // values.
        var oldSelectedItemEX = SelectedItemEx;
        var oldSelectedItems = SelectedItems;

        // Writing the properties fires their change callbacks, which call Reselect. The set
        // already matches, so Reselect returns early, and this flag stops any session it opens
        // from publishing again.
        _selectionUpdating = true;
        try
        {
            if (SelectionMode == SelectionMode.Single)
            {
                SelectedItemEx = _selectedItems.FirstOrDefault();
            }

            // A new list each time, so the property value always changes and the set itself is
            // never exposed. The order follows the hash set's enumeration, not the tree order.
            SelectedItems = _selectedItems.ToList();
        }
        finally
        {
            _selectionUpdating = false;
        }

        // The events are raised after the flag is reset, so a handler that changes the selection
        // gets its change published. Both events fire on every publish, even when old and new hold
        // the same items.
        if (SelectionMode == SelectionMode.Single)
        {
            RaiseEvent(new RoutedPropertyChangedEventArgs<object?>(oldSelectedItemEX, SelectedItemEx, SelectedItemExChangedEvent));
        }

        RaiseEvent(new RoutedPropertyChangedEventArgs<IReadOnlyList<object>>(oldSelectedItems, SelectedItems, SelectedItemsChangedEvent));
    }

    /// <summary>
    /// Walks realized containers depth first using an explicit stack. ContainerFromIndex gives null
    /// for an item without a container, and that item is skipped along with its whole subtree. When
    /// includeCollapsedItems is false, children of collapsed items are not visited. Each level is
    /// added before its children, and the last container pushed is taken next, so for top-level
    /// items A and B the list is A, B, then B's subtree, then A's.
    /// </summary>
    private IReadOnlyList<MultiSelectTreeViewItem> GetAliveTreeViewItems(bool includeCollapsedItems)
    {
        var list = new List<MultiSelectTreeViewItem>();
        var stack = new Stack<ItemsControl>();
        stack.Push(this);
        while (!stack.IsEmpty())
        {
            var currentItemsControl = stack.Pop();
            for (var index = 0; index < currentItemsControl.Items.Count; index++)
            {
                if (currentItemsControl.ItemContainerGenerator.ContainerFromIndex(index) is MultiSelectTreeViewItem container)
                {
                    list.Add(container);
                    if (includeCollapsedItems || container.IsExpanded)
                    {
                        stack.Push(container);
                    }
                }
            }
        }

        return list;
    }

    private static bool IsCtrlPressed()
    {
        // Either Ctrl key counts.
        return Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftCtrl);
    }

    /// <summary>
    /// Holds the selected data items, compared by reference, including items whose containers are
    /// not realized. The published properties are copies of this set.
    /// </summary>
    private readonly HashSet<object> _selectedItems = new(ReferenceEqualityComparer.Instance);

    /// <summary>
    /// Sets the flag when created, then restores it and tries to publish when disposed. Example:
    /// ChangeSelection opens one session (old value false) and ClearSelection opens another inside
    /// it (old value true). The inner disposal restores true, so its publish returns early, and the
    /// outer disposal restores false and publishes once.
    /// </summary>
    private readonly struct SelectionUpdatingSession : IDisposable
    {
        private readonly bool _selectionUpdatingOldValue;
        private readonly MultiSelectTreeView _multiSelectTreeView;

        internal SelectionUpdatingSession(MultiSelectTreeView multiSelectTreeView)
        {
            ThrowIf.Argument.IsNull(multiSelectTreeView, nameof(multiSelectTreeView));

            _multiSelectTreeView = multiSelectTreeView;
            _selectionUpdatingOldValue = _multiSelectTreeView._selectionUpdating;
            _multiSelectTreeView._selectionUpdating = true;
        }

        public void Dispose()
        {
            _multiSelectTreeView._selectionUpdating = _selectionUpdatingOldValue;
            _multiSelectTreeView.UpdateSelectedItemsProperties();
        }
    }
}
