/*
 * Backs the family picker dialog. Families that are not hidden are grouped into category nodes,
 * and each family shows only properties whose edit mode is visible. The groups are kept in a
 * filtered list that RepositoryFilter narrows. After the user confirms, the caller reads
 * SelectedFamilyFacadeData, which resolves either a selected family or one of its properties to
 * that family.
 */
using System;

using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Eldeza.WPF.Controls.MultiSelectTreeView;

using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.Windows.Input.TreeViewItem.Filtering;

namespace Eldeza.FamiliesExplorer.FamilySelection {
	using Core.Container.Attributes;
	using Core.Container.LifetimeScopes;
	using JetBrains.Annotations;
	using ModelsRepository.BasicData;
	using ModelsRepository.PredefinedFamilies.Enums;
	using TreeItems;


	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	internal sealed class SelectFamilyViewModel : ISelectFamilyViewModel, INotifyPropertyChanged {
		[NotNull]
		private readonly IObservableFilteredListStorage<FilteringTreeViewItemNode> _families;

		[NotNull]
		private readonly FilteringTreeProvider<FilteringTreeViewItemNode> _repositoryFilterProvider = new FilteringTreeProvider<FilteringTreeViewItemNode>();
		private ITreeListBoxItem _selectedItem;

		public SelectFamilyViewModel(
				[NotNull] IEnumerable<IFamilyFacadeData> familyFacadesData) {
			Guard.ThrowIf.Argument.IsNull(familyFacadesData, nameof(familyFacadesData));
			// Property nodes copy their family's enabled state when they are created.
			var familiesHierarchy =
					FamiliesHierarchyInitializer.CategorizeFamilies(
							familyFacadesData
									.Where(data => data.Accessibility != ModelsRepository.PredefinedFamilies.FamilyAccessibility.Hidden),
							family => new FamilyTreeItem(
									family,
									property => property.EditMode.IsVisible(),
									(propertyData, parent) => new FamilyPropertyTreeItem(parent, propertyData, null, null, null, parent.IsEnabled)));
			// The capacity is the number of category nodes, not families, because only the
			// top-level groups are stored.
			_families = new ObservableFilteredListStorage<FilteringTreeViewItemNode>(capacity: familiesHierarchy.Count);
			_families.AddRange(familiesHierarchy.Values);
			_repositoryFilterProvider.SetTree(_families);
		}

		public IReadOnlyList<ITreeListBoxItem> Families => _families.FilteredObservableListView;

		public ITreeListBoxItem SelectedItem {
			get => _selectedItem;
			set {
				// IsSelectedItemEnabled is derived from SelectedItem, so both changes are
				// announced together.
				_selectedItem = value;
				OnPropertyChanged();
				OnPropertyChanged(nameof(IsSelectedItemEnabled));
			}
		}

		public string RepositoryFilter {
			get => _repositoryFilterProvider.Filter;
			set {
				Guard.ThrowIf.Argument.IsNull(value, nameof(value));
				_repositoryFilterProvider.Filter = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// A selected property resolves to its parent family, and a selected family resolves to
		/// itself. Any other node, such as a category, or no selection at all, gives null.
		/// </summary>
		public IFamilyFacadeData SelectedFamilyFacadeData =>
				((SelectedItem as FamilyPropertyTreeItem)
				?.ParentFamilyTreeItem
				?? SelectedItem as FamilyTreeItem)?.FamilyData;

		/// <summary>
		/// True when nothing is selected or the item isn't a TreeViewItem. False only for a tree
		/// item whose IsEnabled is false.
		/// </summary>
		public bool IsSelectedItemEnabled => !((SelectedItem as TreeViewItem)?.IsEnabled == false);

		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged([CallerMemberName] string propertyName = null) {
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
