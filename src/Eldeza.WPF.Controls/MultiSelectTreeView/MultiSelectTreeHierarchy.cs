/*
 * Keeps a multi-select tree view's selection in step with nested item collections. Starting from
 * the view's Items, it reads each item's child collection through a property named at
 * construction. It subscribes OnItemsChanged to every child collection that raises
 * CollectionChanged and records it in _subscriptions, keyed by the owning item. Added items are
 * walked and subscribed, removed or replaced items are unsubscribed with their descendants, and a
 * reset rebuilds everything from the root. After removals, replacements and resets, the selection
 * is pruned to items still reachable from the root and passed back through Reselect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using Prisarix.Extensions;
using Prisarix.Guard;

namespace Eldeza.WPF.Controls.MultiSelectTreeView;

internal sealed class MultiSelectTreeHierarchy
{
    /// <summary>
    /// Compiled getter cache keyed by item type; it belongs to this instance, so each property name
    /// has its own getters.
    /// </summary>
    private readonly Dictionary<Type, Func<object, IEnumerable>> GetCollectionMethods = new();
    private readonly MultiSelectTreeView _treeView;
    private readonly string _itemSourcePropertyName;
    /// <summary>
    /// Maps each item to the child collection it was subscribed on, compared by reference so items
    /// with overridden Equals stay distinct. Subscribing uses Dictionary.Add, so reaching the same
    /// item instance twice throws.
    /// </summary>
    private readonly Dictionary<object, INotifyCollectionChanged> _subscriptions = new(ReferenceEqualityComparer.Instance);

    internal MultiSelectTreeHierarchy(MultiSelectTreeView treeView, string itemSourcePropertyName)
    {
        Guard.ThrowIf.Argument.IsNull(treeView);
        Guard.ThrowIf.Argument.IsNull(itemSourcePropertyName);

        _treeView = treeView;
        _itemSourcePropertyName = itemSourcePropertyName;
    }

    /// <summary>
    /// This is the shared handler for every watched collection; the sender is ignored because only
    /// the event's item lists are needed.
    /// </summary>
    internal void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
    {
        Guard.ThrowIf.Argument.IsNull(eventArgs);

        switch (eventArgs.Action)
        {
            case NotifyCollectionChangedAction.Add:
                OnAdd(eventArgs.NewItems);
                break;

            case NotifyCollectionChangedAction.Remove:
                OnRemove(eventArgs.OldItems);
                break;

            case NotifyCollectionChangedAction.Replace:
                // Old items are untracked first, then the new items are added, so the selection is
                // pruned with the new items already tracked.
                foreach (var oldItem in eventArgs.OldItems ?? new List<object>())
                {
                    UnsubscribeFromCollectionChangedEvent(oldItem);
                }

                OnAdd(eventArgs.NewItems);
                InvalidateSelectedItems();
                break;

            // A move only reorders items within one collection, so no subscription or selection
            // changes.
            case NotifyCollectionChangedAction.Move:
                break;

            case NotifyCollectionChangedAction.Reset:
                OnReset();
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(eventArgs.Action), eventArgs.Action, null);
        }
    }

    /// <summary>
    /// Detaches the handler from every recorded collection and forgets them; SubscribeToAll must
    /// run again before changes are tracked.
    /// </summary>
    internal void UnsubscribeFromAll()
    {
        foreach (var collection in _subscriptions.Values)
        {
            collection.CollectionChanged -= OnItemsChanged;
        }

        _subscriptions.Clear();
    }

    /// <summary>
    /// Items is passed as IEnumerable, so the walking overload runs and subscribes the children of
    /// every top-level item and all their descendants.
    /// </summary>
    internal void SubscribeToAll() => SubscribeToCollectionChangedEvent(_treeView.Items);

    /// <summary>
    /// Finds the named public property on the item's runtime type, compiles a typed getter for it
    /// once per type and reuses that getter afterwards. An item type without the property or its
    /// getter makes the guards throw. The returned collection may be null, and every caller skips
    /// it.
    /// </summary>
    private IEnumerable GetChildren(object item)
    {
        Guard.ThrowIf.Field.IsNull(_itemSourcePropertyName);

        var itemType = item.GetType();

        var getCollection = GetCollectionMethods.GetOrAdd(itemType, () =>
        {
            var propertyInfo = itemType.GetProperty(_itemSourcePropertyName);
            Guard.ThrowIf.Variable.IsNull(propertyInfo);

            var getMethod = propertyInfo.GetMethod;
            Guard.ThrowIf.Variable.IsNull(getMethod);

            var binder = System.Linq.Expressions.Expression.Parameter(typeof(object));
            var callGetter = System.Linq.Expressions.Expression.Call(System.Linq.Expressions.Expression.Convert(binder, itemType), getMethod);
            var result = System.Linq.Expressions.Expression.Lambda<Func<object, IEnumerable>>(callGetter, binder);
            return result.Compile();
        });

        return getCollection(item);
    }

    private void OnAdd(IList? newItems)
    {
        if (newItems is null)
        {
            return;
        }

        foreach (var newItem in newItems)
        {
            SubscribeToCollectionChangedEvent(newItem);
        }
    }

    private void OnRemove(IList? oldItems)
    {
        if (oldItems is null)
        {
            return;
        }

        foreach (var oldItem in oldItems)
        {
            UnsubscribeFromCollectionChangedEvent(oldItem);
        }

        InvalidateSelectedItems();
    }

    private void OnReset()
    {
        UnsubscribeFromAll();
        SubscribeToCollectionChangedEvent(_treeView.Items);
        InvalidateSelectedItems();
    }

    /// <summary>
    /// Walks the whole tree from the root and collects every reachable item by reference. An item
    /// already seen is not walked again, so shared items are visited once. Selected items outside
    /// that set are dropped, and Reselect is called only when something was dropped.
    /// </summary>
    private void InvalidateSelectedItems()
    {
        var prunedSelection = _treeView.SelectedItems.ToHashSet();
        var presentItems = new HashSet<object>(ReferenceEqualityComparer.Instance);
        var walkStack = new Stack<IEnumerable>();
        walkStack.Push(_treeView.Items);

        while (walkStack.Count > 0)
        {
            foreach (var present in walkStack.Pop())
            {
                if (presentItems.Add(present) && GetChildren(present) is { } presentChildren)
                {
                    walkStack.Push(presentChildren);
                }
            }
        }

        foreach (var item in _treeView.SelectedItems)
        {
            // Every item reachable from the tree root counts as present, whether or not its
            // children raise CollectionChanged.
            if (!presentItems.Contains(item))
            {
                _ = prunedSelection.Remove(item);
            }
        }

        if (_treeView.SelectedItems.Count != prunedSelection.Count)
        {
            _treeView.Reselect(prunedSelection);
        }
    }

    /// <summary>
    /// Iterative depth-first walk. Every child collection is pushed, whether it notifies or not, so
    /// deeper levels below a plain list are still subscribed; null collections are skipped.
    /// </summary>
    private void SubscribeToCollectionChangedEvent(IEnumerable rootCollection)
    {
        var stack = new Stack<IEnumerable>();
        stack.Push(rootCollection);

        while (stack.Count > 0)
        {
            var collection = stack.Pop();
            if (collection is null)
            {
                continue;
            }

            foreach (var item in collection)
            {
                var children = GetChildren(item);

                if (children is INotifyCollectionChanged changingCollection)
                {
                    changingCollection.CollectionChanged += OnItemsChanged;
                    _subscriptions.Add(item, changingCollection);
                }

                stack.Push(children);
            }
        }
    }

    /// <summary>
    /// Subscribes the item's own child collection, then walks its descendants; OnAdd uses this for
    /// newly added items.
    /// </summary>
    private void SubscribeToCollectionChangedEvent(object item)
    {
        var children = GetChildren(item);

        if (children is INotifyCollectionChanged childrenCollection)
        {
            childrenCollection.CollectionChanged += OnItemsChanged;
            _subscriptions.Add(item, childrenCollection);
        }
        SubscribeToCollectionChangedEvent(children);
    }

    /// <summary>
    /// Mirror of the subscribe walk. It removes the item, and every descendant currently reachable
    /// through GetChildren, from _subscriptions and detaches the handler; items with no recorded
    /// subscription are simply walked through.
    /// </summary>
    private void UnsubscribeFromCollectionChangedEvent(object rootItem)
    {
        if (_subscriptions.Remove(rootItem, out var rootSubscription))
        {
            rootSubscription.CollectionChanged -= OnItemsChanged;
        }

        var stack = new Stack<IEnumerable>();
        stack.Push(GetChildren(rootItem));

        while (stack.Count > 0)
        {
            var children = stack.Pop();
            if (children is null)
            {
                continue;
            }

            foreach (var child in children)
            {
                if (_subscriptions.Remove(child, out var childSubscription))
                {
                    childSubscription.CollectionChanged -= OnItemsChanged;
                }
                stack.Push(GetChildren(child));
            }
        }
    }
}
