/*
 * Shows the properties of the currently selected objects as a tree of category groups, each
 * holding property items, with a text filter and commands to move a group or a property up or
 * down. Selection-change events are marshalled to the UI dispatcher and handled by OnRaise.
 * OnRaise keeps the current selection, rebuilds the groups from the sorter's ordered properties
 * and merges them into the observable storage with an in-place diff. It then resolves the
 * selection again by category position and reapplies the filter. _categoriesOrder maps each
 * category to its position in the unfiltered group list, and every move and can-move check looks a
 * group up through it. The selection and filter setters and CanMove take _syncRoot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.ProductSelectionSet;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.Windows.Input.TreeViewItem.Filtering;
using Prisarix.Common.Guard;
using ConcurrentDictionary = System.Collections.Concurrent.ConcurrentDictionary<string, Eldeza.ProjectExplorer.ViewModels.TreeItems.PropertyGroupTreeItem>;

namespace Eldeza.ProjectExplorer.ViewModels
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed partial class ConcurrentProductPropertiesViewModel : IConcurrentProductPropertiesViewModel
    {
        /// <summary>
        /// Category name to position in the unfiltered group list, rebuilt in order of first
        /// appearance on every update; move helpers throw when a category is missing.
        /// </summary>
        private readonly Dictionary<string, int> _categoriesOrder = new();

        /// <summary>
        /// Groups are cached per category name and never removed, so a returning category reuses
        /// the same instance after being cleared, which lets the reference-based diff keep it in
        /// place.
        /// </summary>
        private readonly ConcurrentDictionary _propertyGroupsCache = new();

        private readonly FilteringTreeProvider<PropertyGroupTreeItem> _propertyGroupFilterProvider = new();
        /// <summary>
        /// Holds the groups and exposes both an unfiltered list view and a filtered one.
        /// </summary>
        private readonly ObservableFilteredListStorage<PropertyGroupTreeItem> _propertiesGroups = new();

        private readonly ProductId _productId;

        private readonly Eldeza.Product.Gui.IConcurrentProductPropertiesSorter _productPropertiesSorter;
        private readonly Eldeza.RepositoryCommands.Client.IConcurrentRepositoryCommandsClient _commandsClient;

        private readonly Eldeza.ProductSelectionSet.IConcurrentSelectedObjectsClient _client;

        private ITreeListBoxItem? _selectedObject;

        /// <summary>
        /// Taken by the SelectedItem and AppliedFilter setters and by CanMove; C# lock is reentrant
        /// on the same thread, so nested setter calls inside it do not deadlock.
        /// </summary>
        private readonly object _syncRoot = new();

        public ConcurrentProductPropertiesViewModel(ProductId productId,
            Eldeza.Product.Gui.IConcurrentProductPropertiesSorter productPropertiesSorter,
            Eldeza.RepositoryCommands.Client.IConcurrentRepositoryCommandsClient commandsClient,
            Eldeza.ProductSelectionSet.IConcurrentSelectedObjectsClient client,
            Eldeza.Core.IConcurrentUIDispatcherManager dispatcherManager)
        {
            Guard.ThrowIf.Argument.IsNull(dispatcherManager, nameof(dispatcherManager));
            Guard.ThrowIf.Argument.IsNull(client, nameof(client));
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            Guard.ThrowIf.Argument.IsNull(productPropertiesSorter, nameof(productPropertiesSorter));

            _productId = productId;
            _productPropertiesSorter = productPropertiesSorter;
            _commandsClient = commandsClient;
            _client = client;

            // Attaches the filter to the storage, so changing Filter updates
            // FilteredObservableListView.
            _propertyGroupFilterProvider.SetTree(_propertiesGroups);

            // Selection changes may arrive on any thread, so the update is marshalled to the UI
            // dispatcher. The update reads the data the event carries: the client's last event
            // comes as it is disposed, with no data.
            _client.SelectedObjectsDataChanged.Add(
                (_, data) => dispatcherManager.InvokeAsync(() => OnRaise(data))
            );

            // The initial build runs synchronously on the constructing thread, before any
            // marshalled event.
            UpdatePropertiesGroups(_client.CurrentData);

            // Both commands report they cannot run while any filter text is set.
            MoveDownCommand = new RelayCommand(_ => CanMove(toUp: false), _ => Move(toUp: false));
            MoveUpCommand = new RelayCommand(_ => CanMove(toUp: true), _ => Move(toUp: true));
        }

        public ICommand MoveUpCommand { get; }

        public ICommand MoveDownCommand { get; }

        public IReadOnlyList<PropertyGroupTreeItem> RepresentedPropertiesGroups => _propertiesGroups.FilteredObservableListView;

        public ITreeListBoxItem? SelectedItem
        {
            get => _selectedObject;
            set { lock (_syncRoot) { _selectedObject = value; OnPropertyChanged(); } }
        }

        public string AppliedFilter
        {
            get => _propertyGroupFilterProvider.Filter;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                lock (_syncRoot) { ApplyFilter(value); OnPropertyChanged(); }
            }
        }

        private void ApplyFilter(string value)
        {
            // The selection is captured and assigned back after the filter changes, which raises
            // PropertyChanged for SelectedItem once the visible list has changed.
            ITreeListBoxItem? selectedItem = SelectedItem;

            _propertyGroupFilterProvider.Filter = value;

            SelectedItem = selectedItem;
        }

        private void MovePropertiesGroup(bool toUp, List<PropertyGroupTreeItem> propertiesGroups, PropertyGroupTreeItem propertiesGroup)
        {
            if (!_categoriesOrder.TryGetValue(propertiesGroup.Name.Text, out int index)) throw new InvalidOperationException($"Selected properties group with category {propertiesGroup.Name.Text} is not added in _categoriesOrder");

            // Reverse over two entries swaps a neighbouring pair: with [A,B,C] and B at 1, moving
            // up reverses (0,2) to give [B,A,C], and moving down reverses (1,2) to give [A,C,B].
            propertiesGroups.Reverse(toUp ? index - 1 : index, 2);
        }

        private void MoveProperty(bool toUp, List<PropertyGroupTreeItem> propertiesGroups, PropertyTreeItem property)
        {
            if (!_categoriesOrder.TryGetValue(property.PropertyData.CategoryName, out int index)) throw new InvalidOperationException($"Selected property with category {property.Name.Text} is not added in _categoriesOrder");

            // The property's group is found through its category's position in the list.
            PropertyGroupTreeItem? propertiesGroup = propertiesGroups[index];

            Guard.ThrowIf.Variable.IsNull(propertiesGroup, nameof(propertiesGroup));

            if (toUp) propertiesGroup.MoveUp(property);
            else propertiesGroup.MoveDown(property);

            // Assigned again so the moved property stays the selected item.
            SelectedItem = property;
        }

        private bool CanMove(bool toUp)
        {
            lock (_syncRoot)
            {
                // Positions in _categoriesOrder refer to the unfiltered list, so moves are refused
                // while the filtered view may differ from it.
                if (!string.IsNullOrEmpty(_propertyGroupFilterProvider.Filter)) return false;

                return SelectedItem switch
                {
                    PropertyGroupTreeItem propertiesGroup => CanMovePropertiesGroup(toUp, propertiesGroup),
                    PropertyTreeItem property => CanMoveProperty(toUp, property),
                    _ => false
                };
            }
        }

        private bool CanMovePropertiesGroup(bool toUp, PropertyGroupTreeItem propertiesGroup)
        {
            // The first group cannot move up and the last cannot move down.
            return !toUp ? _propertiesGroups.NotFilteredListView.LastOrDefault() != propertiesGroup : _propertiesGroups.NotFilteredListView.FirstOrDefault() != propertiesGroup;
        }

        private bool CanMoveProperty(bool toUp, PropertyTreeItem property)
        {
            if (!_categoriesOrder.TryGetValue(property.PropertyData.CategoryName, out int index)) throw new InvalidOperationException($"Selected property with category {property.PropertyData.CategoryName} is not added in _categoriesOrder");

            PropertyGroupTreeItem propertiesGroup = _propertiesGroups.NotFilteredListView[index];

            // The same rule applies inside the group: its first item cannot move up and its last
            // cannot move down.
            return !toUp ? propertiesGroup.Items.LastOrDefault() != property : propertiesGroup.Items.FirstOrDefault() != property;
        }

        private void UpdatePropertiesGroups(SelectedObjectsDescriptionData? selectedData)
        {
            var newPropertiesGroups = new List<PropertyGroupTreeItem>();
            // Positions are rebuilt from scratch for every update.
            _categoriesOrder.Clear();

            // Groups get positions in the order their category first appears in the sorted
            // sequence: categories X, Y, X give X position 0 and Y position 1, and both X
            // properties go into group 0.
            foreach ((FamilyId familyId, IPropertyDescriptionData propertyData) in _productPropertiesSorter.GetSortedProductProperties(selectedData))
            {
                if (!_categoriesOrder.TryGetValue(propertyData.CategoryName, out int index))
                {
                    index = _categoriesOrder.Count;
                    _categoriesOrder.Add(propertyData.CategoryName, index);

                    if (!_propertyGroupsCache.TryGetValue(propertyData.CategoryName, out PropertyGroupTreeItem? propertiesGroup))
                    {
                        propertiesGroup = new(propertyData.CategoryName);
                        _propertyGroupsCache.TryAdd(propertyData.CategoryName, propertiesGroup);
                    }
                    else
                    {
                        // A reused cached group is emptied before it is refilled from the new
                        // data.
                        propertiesGroup.Clear();
                    }

                    newPropertiesGroups.Add(propertiesGroup);
                }

                if (newPropertiesGroups.Count > index)
                {
                    newPropertiesGroups[index].AddItem(new(propertyData, familyId));
                }
            }

            UpdatePropertiesGroups(newPropertiesGroups, _propertiesGroups);
            // Raised after the diff so bindings read the merged groups.
            OnPropertyChanged(nameof(RepresentedPropertiesGroups));
        }

        private static void UpdatePropertiesGroups(IReadOnlyList<PropertyGroupTreeItem> newPropertiesGroups, ObservableFilteredListStorage<PropertyGroupTreeItem> oldPropertiesGroups)
        {
            // The adapter lets the generic diff helpers edit the storage's unfiltered list
            // directly.
            var adapter = new ObservableFilteredListStorageNotFilteredListViewAdapter<PropertyGroupTreeItem>(oldPropertiesGroups);

            // Stale groups are removed first; the forward walk then only has to append, insert or
            // swap entries.
            RemoveNonExistentItems(newPropertiesGroups, adapter);

            for (int index = 0; index < newPropertiesGroups.Count; index++)
            {
                // Groups compare by reference, which matches because the cache keeps one instance
                // per category. On false, the storage entry at this index matches the new group
                // and its items are merged next.
                if (TryAddNewItemAt(newPropertiesGroups, adapter, index, (p1, p2) => ReferenceEquals(p1, p2))) continue;
                PropertyGroupTreeItem oldPropertiesGroup = oldPropertiesGroups.NotFilteredListView[index];

                UpdatePropertiesGroup(newPropertiesGroups[index].Items, oldPropertiesGroup);
            }
        }

        private static void UpdatePropertiesGroup(IReadOnlyList<PropertyTreeItem> newProperties, PropertyGroupTreeItem oldPropertiesGroup)
        {
            var adapter = new FilteringTreeListBoxItemListAdapter<PropertyTreeItem>(oldPropertiesGroup);
            RemoveNonExistentItems(newProperties, adapter);

            for (int index = 0; index < newProperties.Count; index++)
            {
                // Properties compare through PropertyTreeItemEqualityComparer rather than by
                // reference.
                TryAddNewItemAt(newProperties, adapter, index, PropertyTreeItemEqualityComparer.Instance.Equals);
            }
        }

        /// <summary>
        /// Returns true when the new item was appended or inserted, and false when an equal entry
        /// already sits at the index or was swapped into it. Example: old [A,C,B], new [A,B,C],
        /// index 1. C differs from B, and B is found at 2. Removing at 2 and then at 1 leaves [A];
        /// inserting B at 1 and C at 2 gives [A,B,C], and the method returns false. In a swap, the
        /// new instance takes the place of the old equal one.
        /// </summary>
        private static bool TryAddNewItemAt<TItemType>(
            IReadOnlyList<TItemType> newItems,
            ICollectionModifier<TItemType> oldItems,
            int index,
            Func<TItemType, TItemType, bool> equalsFunc)
        {
            // The caller walks indices upward, so once positions below index are matched the old
            // list holds at least index entries.
            Guard.ThrowIf.Precondition.Failed(index <= oldItems.Count, "index > oldItems.Count");

            TItemType newItem = newItems[index];

            if (index == oldItems.Count)
            {
                oldItems.Add(newItem);
                return true;
            }

            if (!equalsFunc(oldItems[index], newItem))
            {
                // Looks for an equal entry only after index, since earlier positions are already
                // settled.
                int newItemIndex = oldItems.IndexOf(item => equalsFunc(newItem, item), index + 1, oldItems.Count);

                if (newItemIndex == -1)
                {
                    oldItems.Insert(index, newItem);
                    return true;
                }

                TItemType oldItem = oldItems[index];
                oldItems.RemoveAt(newItemIndex);
                oldItems.RemoveAt(index);

                oldItems.Insert(index, newItem);
                oldItems.Insert(newItemIndex, oldItem);

                return false;
            }

            return false;
        }

        private static void RemoveNonExistentItems<TItemType>(IReadOnlyList<TItemType> newItems, ICollectionModifier<TItemType> items)
        {
            // Iterates a ToList snapshot so removals do not disturb the enumeration; Contains uses
            // default equality.
            foreach (TItemType item in items.ToList())
            {
                if (!newItems.Contains(item)) items.Remove(item);
            }
        }

        private void UpdateSelectedItem(object? selectedItem)
        {
            // Items of any other type, including null, leave SelectedItem unchanged.
            switch (selectedItem)
            {
                case PropertyGroupTreeItem propertiesGroup:
                    UpdatePropertiesGroup(propertiesGroup);
                    break;

                case PropertyTreeItem property:
                    UpdateProperty(property);
                    break;
            }
        }

        private void UpdatePropertiesGroup(PropertyGroupTreeItem propertiesGroup)
        {
            // After an update the old selected instance may have been replaced, so the selection
            // is resolved again by category position. If the category is gone, the selection
            // becomes null.
            if (!_categoriesOrder.TryGetValue(propertiesGroup.Name.Text, out int index)) { SelectedItem = null; return; }

            // The group now at that category's position becomes the selection.
            SelectedItem = _propertiesGroups.NotFilteredListView[index];
        }

        private void UpdateProperty(PropertyTreeItem property)
        {
            if (!_categoriesOrder.TryGetValue(property.PropertyData.CategoryName, out int index)) { SelectedItem = null; return; }

            // Matches on property id and owner family id within the category's group; if none
            // matches, FirstOrDefault returns null and clears the selection.
            SelectedItem = _propertiesGroups
                .NotFilteredListView[index].Items.FirstOrDefault(p => p.PropertyData.PropertyId.Equals(property.PropertyData.PropertyId) &&
                                                                      p.OwnerFamilyId.Equals(property.OwnerFamilyId));
        }

        private void OnRaise(SelectedObjectsDescriptionData? selectedData)
        {
            // Captured before the rebuild, because the update can replace or drop the selected
            // instance.
            ITreeListBoxItem? selectedItem = SelectedItem;

            UpdatePropertiesGroups(selectedData);

            UpdateSelectedItem(selectedItem);

            // Reapplied last so the filtered view reflects the rebuilt groups and the resolved
            // selection is assigned again.
            ApplyFilter(_propertyGroupFilterProvider.Filter);
        }

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            // CallerMemberName supplies the calling property's name when no name is passed.
            PropertyChanged?.Invoke(this, new(propertyName));
        }

        public event PropertyChangedEventHandler? PropertyChanged;
    }
}
