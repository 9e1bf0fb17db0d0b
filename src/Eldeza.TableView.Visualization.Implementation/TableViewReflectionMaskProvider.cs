/*
 * Shows a modal editor for the reflection mask of a selected table view tree item and returns the
 * edited mask paired with that item. Each call opens a child lifetime, in which the counters view
 * model and the mask view model are created from data extracted for the tree item. The window is
 * then shown over the given owner. The result is read from the view model before the lifetime
 * closes, and a cancelled dialog still produces a pairing, but with the empty mask.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.TableView.Visualization.Implementation;

namespace Eldeza.TableView.Visualization.Implementation
{
    using System.Collections.Generic;
    using System.Windows;
    using Eldeza.Container;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.Core.Wpf;
    using Eldeza.ExpressionEditor.Visualization;
    using Eldeza.FamiliesExplorer;
    using Eldeza.TableView;
    using Eldeza.TableView.Visualization.Substrings;
    using Eldeza.TableView.Visualization.TreeItems;
    using Eldeza.TableView.Visualization.ViewModels;
    using Eldeza.Xceed.Wpf.Toolkit.TextBoxWithAtomics;
    using Guard;

    /// <summary>
    /// Представляет провайдер маски ассоциированного представления.
    /// </summary>
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class TableViewReflectionMaskProvider : ITableViewReflectionMaskProvider
    {
        /// <summary>
        /// Parent lifetime from which each TryProvide call opens its own short-lived child scope.
        /// </summary>
        private readonly ILifetime _lifetime;
        private readonly IFactory<ITableViewGroupCountersProvider, ITableViewCountersViewModel> _countersViewModelFactory;
        private readonly IFactory<ITableViewCountersViewModel, TableViewReflectionMask, IFamilyAllowabilityFilter, ITableViewReflectionMaskViewModel> _maskViewModelFactory;
        private readonly IModalWindowService _windowService;
        private readonly ITableViewDataFromTreeItemExtractor _tableViewDataExtractor;
        /// <summary>
        /// Passed unchanged to each dialog window, together with the paragraph converter.
        /// </summary>
        private readonly IReadOnlyList<IAtomicInlineDtoConverter> _atomicInlineSerializers;
        private readonly IExpressionParagraphConverter<IMaskSubstring> _paragraphConverter;

        public TableViewReflectionMaskProvider(ILifetime lifetime,
            IFactory<ITableViewGroupCountersProvider, ITableViewCountersViewModel> countersViewModelFactory,
            IFactory<ITableViewCountersViewModel, TableViewReflectionMask, IFamilyAllowabilityFilter,
                ITableViewReflectionMaskViewModel> maskViewModelFactory,
            IModalWindowService windowService, ITableViewDataFromTreeItemExtractor tableViewDataExtractor,
            IReadOnlyList<IAtomicInlineDtoConverter> atomicInlineSerializers,
            IExpressionParagraphConverter<IMaskSubstring> paragraphConverter)
        {
            ThrowIf.Argument.IsNull(paragraphConverter, nameof(paragraphConverter));
            ThrowIf.Argument.IsNull(atomicInlineSerializers, nameof(atomicInlineSerializers));
            ThrowIf.Argument.IsNull(countersViewModelFactory, nameof(countersViewModelFactory));
            ThrowIf.Argument.IsNull(tableViewDataExtractor, nameof(tableViewDataExtractor));
            ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
            ThrowIf.Argument.IsNull(windowService, nameof(windowService));
            ThrowIf.Argument.IsNull(maskViewModelFactory, nameof(maskViewModelFactory));

            _lifetime = lifetime;
            _countersViewModelFactory = countersViewModelFactory;
            _maskViewModelFactory = maskViewModelFactory;
            _windowService = windowService;
            _tableViewDataExtractor = tableViewDataExtractor;
            _atomicInlineSerializers = atomicInlineSerializers;
            _paragraphConverter = paragraphConverter;
        }

        /// <inheritdoc />
        public bool TryProvide(Window ownerWindow, TableViewReflectionMask initialMask,
            ITableViewTreeItem selectedTreeItem, out ReflectionMaskOfTreeItem maskOfTreeItem)
        {
            ThrowIf.Argument.IsNull(selectedTreeItem, nameof(selectedTreeItem));
            ThrowIf.Argument.IsNull(initialMask, nameof(initialMask));

            // The factories below receive this scope, which is disposed when the using block ends.
            using (var lifetime = _lifetime.CreateLifetime())
            {
                // Both the counters source and the family filter are taken from the selected tree
                // item, so the dialog works on that item's data.
                var countersProvider =_tableViewDataExtractor.GetTableViewGroupCountersProvider(selectedTreeItem);
                var familyFilter = _tableViewDataExtractor.GetFamilyFilter(selectedTreeItem);
                // The counters view model has to exist first, because the mask view model takes it
                // as an argument along with the initial mask and the family filter.
                var countersViewModel = _countersViewModelFactory.Create(lifetime, countersProvider);
                var maskViewModel = _maskViewModelFactory.Create(lifetime, countersViewModel,
                    initialMask, familyFilter);
                var view = new TableViewReflectionMaskWindow(maskViewModel, _paragraphConverter, _atomicInlineSerializers);
                // Only a result equal to true counts as acceptance; any other result falls through
                // to the cancel path.
                if (_windowService.ShowDialogOnOwner(view, ownerWindow) == true)
                {
                    // The edited mask is read here, inside the using block, while the view model's
                    // lifetime is still open.
                    maskOfTreeItem = new ReflectionMaskOfTreeItem(maskViewModel.TableViewMask, selectedTreeItem);
                    return true;
                }

                // On cancel the out value is still a pairing with the selected item, but with the
                // empty mask, so callers get a non-null object either way and never get the
                // initial mask back.
                maskOfTreeItem = new ReflectionMaskOfTreeItem(TableViewReflectionMask.Empty, selectedTreeItem);
                return false;
            }
        }
    }
}
