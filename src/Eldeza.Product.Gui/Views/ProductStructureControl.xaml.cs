/*
 * Code-behind that keeps the multi-select product tree and its view model's selection in sync in
 * both directions. When the user changes the selection, the selected items become a set of
 * non-folder element ids that is passed to the view model. When the view model pushes a selection
 * through its events, that selection is applied to the tree. A flag set while the pushed selection
 * is applied stops the tree's own change event from echoing it back to the view model.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Eldeza.Product.Gui.ViewModels;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Extensions;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using Prisarix.Common.Logging;
using Eldeza.Windows.Input.Extensions;

#nullable enable

namespace Eldeza.Product.Gui.Views
{
    /// <summary>
    /// Логика взаимодействия для ProductStructureControl.xaml
    /// </summary>
    public sealed partial class ProductStructureControl
    {
        /// <summary>
        /// True only while OnItemsSelected or OnItemsUnselected are changing the tree; their
        /// finally blocks always reset it.
        /// </summary>
        private bool _selectionChanging;

        public ProductStructureControl()
        {
            this.InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// The handlers move from the old view model to the new one, so a replaced view model no
        /// longer drives this control.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is IConcurrentSelectableProductStructureViewModel productStructureViewModel)
            {
                productStructureViewModel.OnItemsSelected += OnItemsSelected;
                productStructureViewModel.OnItemsUnselected += OnItemsUnselected;
            }

            if (e.OldValue is IConcurrentSelectableProductStructureViewModel oldProductStructureViewModel)
            {
                oldProductStructureViewModel.OnItemsSelected -= OnItemsSelected;
                oldProductStructureViewModel.OnItemsUnselected -= OnItemsUnselected;
            }
        }

        private async void OnProductTreeSelectionChanged(object sender, RoutedPropertyChangedEventArgs<System.Collections.Generic.IReadOnlyList<object>> e)
        {
            // Ignore changes caused by the view model's own selection push.
            if (_selectionChanging)
            {
                return;
            }

            // Folder nodes are dropped, so only real element ids reach the view model, and they
            // arrive as a constant set.
            var selected = ((MultiSelectTreeView) sender).SelectedItems
                .Cast<ProductStructureItem>()
                .Where(p => !p.Id.IsFolder())
                .Select(p => p.Id.AsUntyped())
                .ToConstantSet();

            // The cast throws if DataContext is non-null but does not implement this interface; a
            // null DataContext discards the selection.
            var productStructureViewModel = (IConcurrentProductStructureViewModel?) DataContext;
            if (productStructureViewModel is not null)
            {
                await productStructureViewModel.SelectionChangedAsync(selected).ConfigureAwait(false);
            }
        }

        private void OnItemsSelected(object? sender, SelectedItemsChangedEventArgs eventArgs)
        {
            Guard.ThrowIf.Field.IsNull(ProductTree);

            try
            {
                _selectionChanging = true;
                ProductTree.ClearSelection();
                var items = eventArgs.Items;
                // With an empty list the tree is only cleared and nothing is scrolled.
                var firstItem = items.IsEmpty() ? null : items[0];
                ProductTree.Reselect(items);

                if (firstItem is null)
                {
                    return;
                }

                ProductTree.BringIntoView(firstItem);
                
                // The horizontal offset is reset to the left edge after the first item is brought
                // into view, so rows show from their start.
                if(this.TryGetChildOfType<ScrollViewer>(out var scrollViewer))
                {
                    scrollViewer.ScrollToHorizontalOffset(0);
                }
            }
            finally
            {
                _selectionChanging = false;
            }
        }

        private void OnItemsUnselected(object? sender, System.EventArgs eventArgs)
        {
            Guard.ThrowIf.Field.IsNull(ProductTree);

            try
            {
                _selectionChanging = true;
                // The tree is cleared while the guard flag is set, so the view model is not
                // notified of its own unselection.
                ProductTree.ClearSelection();
            }
            finally
            {
                _selectionChanging = false;
            }
        }
    }
}
