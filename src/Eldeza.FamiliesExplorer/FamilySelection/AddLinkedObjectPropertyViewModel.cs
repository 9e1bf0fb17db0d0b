/*
 * Backs a dialog that edits an ordered list of hierarchy properties and offers a filterable tree
 * of families to pick from. The constructor builds family nodes from the repository, loads them
 * into an observable filtered storage and hands that storage to a tree filter provider. The Filter
 * property writes through to that provider, and OptionsWithIdProperties exposes the storage's
 * filtered view. The move and remove commands act on SelectedData within PropertyDatas, and they
 * all keep the last entry fixed at the end: it can't be moved or removed, and nothing can move
 * below it.
 */
using System;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.Windows.Input.TreeViewItem.Filtering;
using Prisarix.Collections.WriteProtected.ReadOnly.List;


namespace Eldeza.FamiliesExplorer.FamilySelection {
	using Core.Container.Attributes;
	using Core.Container.LifetimeScopes;
	using JetBrains.Annotations;
	using ModelsRepository.DataCache;
	using ModelsRepository.DataProvider;
	using TreeItems;


	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	internal sealed class AddLinkedObjectPropertyViewModel : IAddLinkedObjectPropertyViewModel {
		private readonly IFilterProvider _filterProvider;

		public AddLinkedObjectPropertyViewModel(
			[NotNull] IConcurrentClientRepository clientRepository,
			[NotNull] IEnumerable<PropertyInHierarchyData> initialData) {
			Guard.ThrowIf.Argument.IsNull(initialData, nameof(initialData));
			Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
			var familyWithAllowedPropertiesTreeViewItems = GetAllowedFamilies(clientRepository);
			var familiesStorage =
					new ObservableFilteredListStorage<FilteringTreeViewItemNode>(capacity: familyWithAllowedPropertiesTreeViewItems.Count);
			familiesStorage.AddRange(familyWithAllowedPropertiesTreeViewItems);
			var filterApplier = new FilteringTreeProvider<FilteringTreeViewItemNode>();
			filterApplier.SetTree(familiesStorage);
			// The list exposed to the view is the filtered view, so it follows the current Filter
			// rather than holding every family.
			OptionsWithIdProperties = familiesStorage.FilteredObservableListView;
			_filterProvider = filterApplier;
			// The sequence from initialData is copied into a new collection, so moves and removals
			// reorder this collection and not the caller's sequence.
			PropertyDatas = new ObservableCollection<PropertyInHierarchyData>(initialData);

			MoveDownCommand = new RelayCommand(CanMoveDown, MoveDown);
			MoveUpCommand = new RelayCommand(CanMoveUp, MoveUp);
			RemoveCommand = new RelayCommand(CanRemove, Remove);
		}

		[NotNull]
		public ObservableCollection<PropertyInHierarchyData> PropertyDatas { get; }

		public PropertyInHierarchyData SelectedData { get; set; }

		[NotNull]
		public IReadOnlyList<ITreeListBoxItem> OptionsWithIdProperties { get; }

		public ITreeListBoxItem SelectedProperty { get; set; }

		public string Filter {
			get => _filterProvider.Filter;
			set {
				// A null filter is rejected with an exception instead of being passed to the
				// provider.
				Guard.ThrowIf.Argument.IsNull(value, nameof(value));
				_filterProvider.Filter = value;
			}
		}

		public ICommand MoveUpCommand { get; }
		public ICommand MoveDownCommand { get; }
		public ICommand RemoveCommand { get; }

		[NotNull]
		private List<FilteringTreeViewItemNode> GetAllowedFamilies([NotNull] IConcurrentClientRepository clientRepository) {
			var families = new List<FilteringTreeViewItemNode>();
			// Only families that are not hidden and have at least one visible or reference
			// property become nodes.
			foreach (var familyData in clientRepository.GetFamiliesData()
					 .Facades.ToReadOnly()) {
				// Facades whose data can't be read are skipped without error.
				if (familyData.TryGetData(out var familyFacadeData) && IsFamilyAllowed(familyFacadeData)) {
					// The visible-or-reference predicate that admits the family also decides which
					// of its properties appear as child nodes.
					var familyTreeItem = new FamilyTreeItem(
							familyFacadeData,
							property => property.IsVisibleOrReference(),
							(propertyData, parent) => new FamilyPropertyTreeItem(parent, propertyData));
					families.Add(familyTreeItem);
				}
			}

			return families;
		}

		private static bool IsFamilyAccessible([NotNull] IFamilyFacadeData familyData) {
			return familyData.Accessibility != ModelsRepository.PredefinedFamilies.FamilyAccessibility.Hidden;
		}

		private static bool IsFamilyAllowed([NotNull] IFamilyFacadeData familyData) {
			return IsFamilyAccessible(familyData) && familyData.Properties.Any(p => p.IsVisibleOrReference());
		}

		/// <summary>
		/// With four entries, indices 0 and 1 may move down. Index 2 may not, because that would
		/// push the fixed last entry out of its place, and index 3 is that last entry. A selection
		/// that is no longer in the list gives index -1 and false.
		/// </summary>
		private bool CanMoveDown(object o) {
			if (SelectedData == null) {
				return false;
			}

			var index = PropertyDatas.IndexOf(SelectedData);
			return index >= 0 && index < (PropertyDatas.Count - 2);
		}

		private void MoveDown(object o) {
			// The check is repeated because the command can be run without the view having asked
			// CanExecute first.
			if (SelectedData == null || !CanMoveDown(o)) {
				return;
			}

			var index = PropertyDatas.IndexOf(SelectedData);
			PropertyDatas.Move(index, index + 1);
		}

		/// <summary>
		/// With four entries, indices 1 and 2 may move up. Index 0 is already first, and index 3 is
		/// the fixed last entry.
		/// </summary>
		private bool CanMoveUp(object o) {
			if (SelectedData == null) {
				return false;
			}

			var index = PropertyDatas.IndexOf(SelectedData);
			return index >= 1 && index < (PropertyDatas.Count - 1);
		}

		private void MoveUp(object o) {
			if (SelectedData == null || !CanMoveUp(o)) {
				return;
			}

			var index = PropertyDatas.IndexOf(SelectedData);
			PropertyDatas.Move(index, index - 1);
		}

		/// <summary>
		/// Any entry still in the list may be removed except the last one.
		/// </summary>
		private bool CanRemove(object o) {
			if (SelectedData == null) {
				return false;
			}

			var index = PropertyDatas.IndexOf(SelectedData);
			return index >= 0 && index != PropertyDatas.Count - 1;
		}

		private void Remove(object o) {
			if (SelectedData == null || !CanRemove(o)) {
				return;
			}

			PropertyDatas.Remove(SelectedData);
		}
	}
}
