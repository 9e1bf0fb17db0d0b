/*
 * View model for a tabbed family picker that tracks one selected tree item and can turn a set of
 * families into category nodes. A family reaches the tree only if it is not hidden and the given
 * allowability filter accepts its facade id.
 */
using System;

using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Eldeza.ContextMenu;
using Eldeza.Xceed.Wpf.Toolkit.SearchableSelectionTreeTabs;
using Eldeza.FamiliesExplorer.TreeItems;
using Eldeza.WPF.Controls.MultiSelectTreeView;

using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.Windows.Input.TreeViewItem.Filtering;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.FamiliesExplorer.FamilySelection {
	using ModelsRepository.BasicData;
	using ModelsRepository.DataProvider;


	internal sealed partial class SelectGuaranteedOrAnyFamilyViewModel : ISelectGuaranteedOrAnyFamilyViewModel, INotifyPropertyChanged {
		private ITreeListBoxItem _selectedItem;

		public IReadOnlyCollection<ISearchableSelectionTreeViewModel> Tabs { get; }

		public ITreeListBoxItem SelectedItem {
			get => _selectedItem;
			set {
				// Setting the same item again raises no change notification.
				if (Equals(value, _selectedItem)) {
					return;
				}

				_selectedItem = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// The provider is called each time this method runs, so the families are categorized as
		/// they are at that moment. Only the top-level category nodes are returned.
		/// </summary>
		private IReadOnlyCollection<FilteringTreeViewItemNode> CategorizeFamilies(
			Func<IEnumerable<IFamilyFacadeData>> familiesProvider,
			IFamilyAllowabilityFilter familyFilter,
			Func<IFamilyFacadeData, FamilyTreeItem> familyTreeItemCreator) {
			var hierarchy = FamiliesHierarchyInitializer.CategorizeFamilies(
				familiesProvider().Where(familyData => IsFamilyAllowed(familyFilter, familyData)),
				familyTreeItemCreator);
			return hierarchy.Values;
		}

		private static bool IsFamilyAccessible(IFamilyFacadeData familyData) {
			return familyData.Accessibility != ModelsRepository.PredefinedFamilies.FamilyAccessibility.Hidden;
		}

		/// <summary>
		/// Accessibility is checked first, so the filter is never consulted for hidden families.
		/// </summary>
		private static bool IsFamilyAllowed(IFamilyAllowabilityFilter familyFilter, IFamilyFacadeData familyData) {
			return IsFamilyAccessible(familyData) && familyFilter.IsFamilyAllowed(familyData.FacadeId);
		}
		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged([CallerMemberName] string propertyName = null) {
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
