/*
 * Creates the tabbed family picker view model. It combines the caller's family source and filter
 * with the context menu provider this factory is constructed with.
 */
using System;

using System.Collections.Generic;
using Eldeza.ContextMenu;
using Eldeza.FamiliesExplorer.TreeItems;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using System.Windows.Input;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.FamiliesExplorer.FamilySelection {
	using Core.Container.Attributes;
	using Core.Container.LifetimeScopes;
	using JetBrains.Annotations;
	using ModelsRepository.BasicData;
	using ModelsRepository.DataProvider;


	/// <summary>
	/// View model factory for the <see cref="SelectGuaranteedOrAnyFamily"/> view.
	/// </summary>
	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	internal sealed class SelectGuaranteedOrAnyFamilyViewModelFactory : ISelectGuaranteedOrAnyFamilyViewModelFactory {
		[NotNull]
		private readonly IContextMenuProvider<IFamilyExplorerTreeItem> _contextMenuProvider;

		public SelectGuaranteedOrAnyFamilyViewModelFactory(
				[NotNull] IContextMenuProvider<IFamilyExplorerTreeItem> contextMenuProvider) {
			_contextMenuProvider = contextMenuProvider;
		}

		/// <summary>
		/// familiesProvider and familyFilter are required, and a null value for either throws. The
		/// double-click command and the two callbacks are optional and are passed on as null when
		/// omitted. Each call returns a new view model.
		/// </summary>
		public ISelectGuaranteedOrAnyFamilyViewModel Create(
				Func<IEnumerable<IFamilyFacadeData>> familiesProvider,
				IFamilyAllowabilityFilter familyFilter,
				ICommand doubleClickCommand = null,
				Action<FamilyLocationInHierarchy> addPropertyWithFamilyLocation = null,
				Action<ConstantList<PropertyInHierarchyData>> addNestedProperty = null) {
			Guard.ThrowIf.Argument.IsNull(familyFilter, nameof(familyFilter));
			Guard.ThrowIf.Argument.IsNull(familiesProvider, nameof(familiesProvider));
			return new SelectGuaranteedOrAnyFamilyViewModel(familiesProvider, familyFilter, _contextMenuProvider, doubleClickCommand, addPropertyWithFamilyLocation, addNestedProperty);
		}
	}
}
