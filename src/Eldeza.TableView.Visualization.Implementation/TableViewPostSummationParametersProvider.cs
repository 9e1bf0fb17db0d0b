/*
 * Shows a modal dialog that edits a post-summation mask for a selected table tree item, and
 * returns the edited mask when the user confirms. Each call builds its own child lifetime scope.
 * In that scope it creates a counters view model from the tree item's group counters and a
 * parameters view model seeded with the initial mask. Both go to a
 * TableViewSummationParametersWindow together with the paragraph converter and inline serializers.
 * The scope is disposed when the call returns, so everything resolved in it belongs to that single
 * dialog.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.TableView.Visualization.Substrings;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TableView.Visualization.ViewModels;
using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Eldeza.TableView.Visualization.Implementation;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TableViewPostSummationParametersProvider : ITableViewPostSummationParametersProvider
{
    /// <summary>
    /// Parent lifetime; each TryProvide call creates a child scope from it.
    /// </summary>
    private readonly ILifetime _lifetime;
    private readonly IFactory<TableViewPostSummationMask, ITableViewCountersViewModel, ITableViewPostSummationParametersViewModel> _viewModelFactory;
    private readonly IFactory<ITableViewGroupCountersProvider, ITableViewCountersViewModel> _countersViewModelFactory;
    private readonly IModalWindowService _windowService;
    private readonly ITableViewDataFromTreeItemExtractor _tableViewDataExtractor;
    private readonly IReadOnlyList<IAtomicInlineDtoConverter> _atomicInlineSerializers;
    private readonly IExpressionParagraphConverter<IMaskSubstring> _paragraphConverter;

    public TableViewPostSummationParametersProvider(ILifetime lifetime,
        IFactory<ITableViewGroupCountersProvider, ITableViewCountersViewModel> countersViewModelFactory,
        IFactory<TableViewPostSummationMask, ITableViewCountersViewModel, ITableViewPostSummationParametersViewModel> viewModelFactory,
        IModalWindowService windowService,
        ITableViewDataFromTreeItemExtractor tableViewDataExtractor,
        IReadOnlyList<IAtomicInlineDtoConverter> serializersFactories,
        IExpressionParagraphConverter<IMaskSubstring> paragraphConverter)
    {
        Guard.ThrowIf.Argument.IsNull(paragraphConverter, nameof(paragraphConverter));
        Guard.ThrowIf.Argument.IsNull(serializersFactories, nameof(serializersFactories));
        Guard.ThrowIf.Argument.IsNull(tableViewDataExtractor, nameof(tableViewDataExtractor));
        Guard.ThrowIf.Argument.IsNull(countersViewModelFactory, nameof(countersViewModelFactory));
        Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
        Guard.ThrowIf.Argument.IsNull(windowService, nameof(windowService));
        Guard.ThrowIf.Argument.IsNull(viewModelFactory, nameof(viewModelFactory));

        _lifetime = lifetime;
        _viewModelFactory = viewModelFactory;
        _windowService = windowService;
        _tableViewDataExtractor = tableViewDataExtractor;
        _atomicInlineSerializers = serializersFactories;
        _paragraphConverter = paragraphConverter;
        _countersViewModelFactory = countersViewModelFactory;
    }

    /// <summary>
    /// ownerWindow may be null and is passed straight to the window service; selectedTreeItem
    /// supplies the counters shown in the dialog.
    /// </summary>
    public bool TryProvide(Window? ownerWindow, ITableViewTreeItem selectedTreeItem, TableViewPostSummationMask initialMask, [MaybeNullWhen(false)] out TableViewPostSummationMask newMask)
    {
        Guard.ThrowIf.Argument.IsNull(initialMask, nameof(initialMask));
        Guard.ThrowIf.Argument.IsNull(selectedTreeItem, nameof(selectedTreeItem));

        // Disposed at the end of the method, after newMask has been read from the view model.
        using var rootScope = _lifetime.CreateLifetime();

        var countersProvider = _tableViewDataExtractor.GetTableViewGroupCountersProvider(selectedTreeItem);
        var countersViewModel = _countersViewModelFactory.Create(rootScope, countersProvider);
        var viewModel = _viewModelFactory.Create(rootScope, initialMask, countersViewModel);
        var parametersWindow = new TableViewSummationParametersWindow(viewModel, _paragraphConverter, _atomicInlineSerializers);

        var dialogResult = _windowService.ShowDialogOnOwner(parametersWindow, ownerWindow);
        // Only a true result counts as confirmation; any other result leaves newMask null and
        // returns false.
        if (dialogResult == true)
        {
            // Read from the view model after the dialog closes, so the edits made in the dialog
            // are what is returned.
            newMask = viewModel.PostSummationMask;
            return true;
        }

        newMask = null;
        return false;
    }
}
