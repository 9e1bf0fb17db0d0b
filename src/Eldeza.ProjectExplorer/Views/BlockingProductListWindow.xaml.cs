/*
 * Shows a view model's blocking products in a list box and copies the selected entries to the
 * clipboard. Both the copy command and the right-click copy command route to one shared routine,
 * which builds the text.
 */
using System.Text;
using System.Windows;
using System.Windows.Input;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.Windows.Input;

namespace Eldeza.ProjectExplorer.Views
{
    public sealed partial class BlockingProductListWindow : Window
    {
        public BlockingProductListWindow(BlockingProductListViewModel blockingProductListViewModel)
        {
            Guard.ThrowIf.Argument.IsNull(blockingProductListViewModel, nameof(blockingProductListViewModel));

            // The data context is assigned before InitializeComponent here, unlike the other
            // dialogs in this folder.
            DataContext = blockingProductListViewModel;

            InitializeComponent();
        }

        private void CopyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            FillClipboard();
        }

        private void CopyCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Copy is always enabled; an empty selection is handled in FillClipboard, which then
            // copies nothing.
            e.CanExecute = true;
        }

        private void RightClickCopyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            FillClipboard();
        }

        private void RightClickCopyCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void FillClipboard()
        {
            if (BlockingProductListBox.SelectedItems.Count == 0)
                return;

            var text = new StringBuilder();
            // Entries are joined by line breaks with none after the last; selected items A and B
            // give "A", newline, "B".
            for (var i = 0; i < BlockingProductListBox.SelectedItems.Count; i++)
            {
                if (i != 0)
                    text.AppendLine();

                var item = BlockingProductListBox.SelectedItems[i];
                // Each entry's text comes from the item's ToString.
                text.Append(item);
            }

            // The result of TrySetText is not checked, so a failed copy is silent.
            SafeClipboard.TrySetText(text.ToString());
        }
    }
}
