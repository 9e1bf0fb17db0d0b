/*
 * Project explorer view model: holds the repository tree, the project commands and the product
 * structure child, and turns tree selections into selection-set events published to the rest of
 * the application. SetSelectedProduct and SetSelectedView look the item up in the current
 * RepositoryItem, remember its id, raise OnItemSelected, tell the product structure view model
 * which product to show, then publish. While a change session from the notifier is active, every
 * selection call is ignored; when it ends, the remembered id is looked up again and either
 * reselected or reset. All state sits under _syncRoot, and because C# lock is re-entrant,
 * ResetSelectedItem can run inside the other locked methods.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.License;
using Prisarix.Common.Guard;
using Eldeza.ProductSelectionSet;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.Windows.Input.TreeViewItem.Filtering;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Eldeza.ModelsRepository.DataProvider;
namespace Eldeza.ProjectExplorer.ViewModels;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed partial class ConcurrentProjectExplorerViewModel : INotifyPropertyChanged, IConcurrentProjectExplorerViewModel
{
	private readonly IConcurrentEventPublisher _eventPublisher;
	private readonly IConcurrentSelectionSetMap _selectionSetMap;
	private readonly object _syncRoot = new();
	/// <summary>
	/// Filters the repository tree; the RepositoryItem setter hands each new tree to it.
	/// </summary>
	private readonly FilteringTreeProvider<RepositoryItem> _filteringTreeProvider = new(true);
	private RepositoryItem _repositoryItem;
	private IConcurrentProjectTreeChangeSessionNotifier _changeSessionNotifier;
	/// <summary>
	/// True between ChangeSessionBegan and ChangeSessionEnded; selection changes are skipped
	/// meanwhile.
	/// </summary>
	private bool _isChangeSessionActive;
	/// <summary>
	/// Id of the product, view or other instance last selected, used to restore the selection after
	/// a change session; null after a reset.
	/// </summary>
	private InstanceId? _selectedItemId;
	private IConcurrentProductStructureProjectExplorerViewModel _productStructureViewModel;
	private IContextMenuProvider _contextMenuProvider;

	public ConcurrentProjectExplorerViewModel(
		IConcurrentProjectCommandsHolder projectCommandsHolder,
		IConcurrentEventPublisher eventPublisher,
		IConcurrentSelectionSetMap selectionSetMap,
		IConcurrentLicenseStatusProvider licenseStatusProvider,
		IConcurrentLastUsedProjectsViewModel lastUsedProjectViewModel,
		IConcurrentTemplateProjectListViewModel templateProjectListViewModel
	)
	{
		ThrowIf.Argument.IsNull(projectCommandsHolder, nameof(projectCommandsHolder));
		ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
		ThrowIf.Argument.IsNull(selectionSetMap, nameof(selectionSetMap));
		ThrowIf.Argument.IsNull(licenseStatusProvider, nameof(licenseStatusProvider));
		ThrowIf.Argument.IsNull(lastUsedProjectViewModel, nameof(lastUsedProjectViewModel));
		ThrowIf.Argument.IsNull(templateProjectListViewModel, nameof(templateProjectListViewModel));

		NewProjectCommand = projectCommandsHolder.NewProjectCommand;
		CloseProjectCommand = projectCommandsHolder.CloseProjectCommand;
		OpenProjectCommand = projectCommandsHolder.OpenProjectCommand;
		_eventPublisher = eventPublisher;
		_selectionSetMap = selectionSetMap;
		LicenseStatusProvider = licenseStatusProvider;
		LastUsedProjectViewModel = lastUsedProjectViewModel;
		TemplateProjectListViewModel = templateProjectListViewModel;
	}

	public event EventHandler<SelectedItemInProjectTreeChangedEventArgs> OnItemSelected;

	public event PropertyChangedEventHandler PropertyChanged;

	public IContextMenuProvider ContextMenuProvider
	{
		get => _contextMenuProvider;
		set
		{
			lock (_syncRoot)
			{
				_contextMenuProvider = value;
				OnPropertyChanged();
			}
		}
	}

	public ICommand NewProjectCommand { get; }

	public ICommand OpenProjectCommand { get; }

	public ICommand CloseProjectCommand { get; }

	public IConcurrentLastUsedProjectsViewModel LastUsedProjectViewModel { get; }

	public IConcurrentTemplateProjectListViewModel TemplateProjectListViewModel { get; }

	public IFilterProvider FilterProvider => _filteringTreeProvider;

	public IConcurrentProductStructureProjectExplorerViewModel ProductStructureViewModel
	{
		get => _productStructureViewModel;
		set
		{
			lock (_syncRoot)
			{
				_productStructureViewModel = value;
				OnPropertyChanged();
			}
		}
	}

	public IConcurrentLicenseStatusProvider LicenseStatusProvider { get; }

	public RepositoryItem RepositoryItem
	{
		get => _repositoryItem;
		set
		{
			lock (_syncRoot)
			{
				_repositoryItem = value;
				_filteringTreeProvider.SetTree(_repositoryItem);
				OnPropertyChanged();
			}
		}
	}

	public void SetProjectTreeChangeSessionNotifier(IConcurrentProjectTreeChangeSessionNotifier changeSessionNotifier)
	{
		lock (_syncRoot)
		{
			// Detaches from the previous notifier first, so only one notifier drives the session
			// flag.
			if (_changeSessionNotifier is not null)
			{
				_changeSessionNotifier.ChangeSessionBegan -= OnBeginChanging;
				_changeSessionNotifier.ChangeSessionEnded -= OnFinishChanging;
			}

			_changeSessionNotifier = changeSessionNotifier;

			// Passing null only detaches.
			if (_changeSessionNotifier is null)
			{
				return;
			}

			_changeSessionNotifier.ChangeSessionBegan += OnBeginChanging;
			_changeSessionNotifier.ChangeSessionEnded += OnFinishChanging;
		}
	}

	public void SetSelectedProduct(ProductId productId)
	{
		lock (_syncRoot)
		{
			// Requests during a change session are dropped; the id remembered before the session
			// is restored when it ends.
			if (_isChangeSessionActive)
			{
				return;
			}

			// Products are searched among model items first, then among documentation project
			// items.
			if (TryGetProductTreeItem(productId, out ITreeListBoxItem productTreeItem))
			{
				_selectedItemId = productId.AsUntyped();
				OnItemSelected?.Invoke(this, new SelectedItemInProjectTreeChangedEventArgs(productTreeItem));

				ProductStructureViewModel?.OnProductSelected(productId);

				// The selection set holds just the product id, with this view model as sender.
				_eventPublisher.Publish(typeof(object), new SelectionSetChangedEventArgs(productId.AsUntyped(), this));
			}
			else
			{
				// An id not in the tree resets the selection and publishes an empty set.
				ResetSelectedItem();
			}
		}
	}

	public void SetSelectedView(ViewId viewId)
	{
		lock (_syncRoot)
		{
			if (_isChangeSessionActive)
			{
				return;
			}

			if (TryGetModelWithViewByViewId(viewId, out ProductItem productItem, out ViewItem viewItem))
			{
				_selectedItemId = viewId.AsUntyped();
				OnItemSelected?.Invoke(this, new SelectedItemInProjectTreeChangedEventArgs(viewItem));

				// Selecting a view shows the product structure of the product that owns it.
				ProductStructureViewModel?.OnProductSelected(productItem.Id);

				// Example: a view with a stored non-empty selection set publishes that set; with
				// none or an empty one, the view id alone is published.
				if (_selectionSetMap.TryGetSelectionSet(viewId, out var selectionSet) && selectionSet.Any())
				{
					_eventPublisher.Publish(typeof(object),
						new SelectionSetChangedEventArgs(selectionSet, this));
				}
				else
				{
					_eventPublisher.Publish(typeof(object), new SelectionSetChangedEventArgs(viewId.AsUntyped(), this));
				}
			}
			else
			{
				ResetSelectedItem();
			}
		}
	}

	public void ResetSelectedItem()
	{
		lock (_syncRoot)
		{
			if (_isChangeSessionActive)
			{
				return;
			}

			// Clears the remembered id, hides the product tree and publishes a selection set with
			// only the sender.
			_selectedItemId = null;

			ProductStructureViewModel?.OnProductSelected(null);

			_eventPublisher.Publish(typeof(object), new SelectionSetChangedEventArgs(this));
		}
	}

	public void ResetSearchFilters()
	{
		// Clears both the repository tree filter and the product structure filter.
		FilterProvider.Filter = string.Empty;

		ProductStructureViewModel?.ResetSearchFilter();
	}

	private void OnPropertyChanged([CallerMemberName] string propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	private void OnBeginChanging(object sender, EventArgs eventArgs)
	{
		lock (_syncRoot)
		{
			_isChangeSessionActive = true;
		}
	}

	private void OnFinishChanging(object sender, EventArgs eventArgs)
	{
		lock (_syncRoot)
		{
			// Ending a session that never began throws.
			ThrowIf.Precondition.Failed(_isChangeSessionActive, "Change session has ended without being started");

			// Cleared before the lookup so that ResetSelectedItem in the else branch is not
			// ignored by its own session check.
			_isChangeSessionActive = false;

			// The tree may have changed during the session, so the remembered id must still be
			// found; otherwise the selection is reset.
			if (_selectedItemId.HasValue && TryGetTreeItemByInstanceId(_selectedItemId.Value, out ITreeListBoxItem treeItem))
			{
				// Restores the tree selection and republishes the id, but leaves the product
				// structure view model as it was.
				OnItemSelected?.Invoke(this, new SelectedItemInProjectTreeChangedEventArgs(treeItem));
				_eventPublisher.Publish(typeof(object),
					new SelectionSetChangedEventArgs(_selectedItemId.Value, this));
			}
			else
			{
				ResetSelectedItem();
			}
		}
	}

	private bool TryGetProductTreeItem(ProductId productId, [MaybeNullWhen(false)] out ITreeListBoxItem productTreeItem)
	{
		productTreeItem = null;

		if (_repositoryItem is null)
		{
			return false;
		}

		// First model item whose Id equals the product id wins.
		productTreeItem = _repositoryItem.GetModelItems().FirstOrDefault(item => item.Id == productId);

		if (productTreeItem is not null)
		{
			return true;
		}

		if (_repositoryItem.TryGetDocumentationProjectItem(productId,
			    out DocumentationProjectItem documentationFileItem))
		{
			productTreeItem = documentationFileItem;
			return true;
		}

		return false;
	}

	private bool TryGetModelWithViewByViewId(
		ViewId viewId, [MaybeNullWhen(false)] out ProductItem productItem,
		[MaybeNullWhen(false)] out ViewItem viewItem)
	{
		productItem = null;
		viewItem = null;

		if (_repositoryItem is null)
		{
			return false;
		}

		// Linear scan over every model's views; the first view with a matching id wins.
		foreach (ProductItem item in _repositoryItem.GetModelItems())
		{
			foreach (ViewItem view in item.Views)
			{
				if (view.Id == viewId)
				{
					productItem = item;
					viewItem = view;
					return true;
				}
			}
		}

		return false;
	}
}
