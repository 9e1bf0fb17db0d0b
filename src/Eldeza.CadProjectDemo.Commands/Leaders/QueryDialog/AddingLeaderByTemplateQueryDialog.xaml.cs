/*
 * Modal WPF window that lists the candidates supplied by its view model and closes with a result.
 * The result is true when an item is clicked or when Enter is pressed with a selection, and false
 * on Escape. On first render it tries to select and focus the first list entry so keyboard use
 * works at once.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Prisarix.Common.Guard;
using System.Windows.Controls;

namespace Eldeza.CadProjectDemo.Commands.Leaders.QueryDialog
{
    public sealed partial class AddingLeaderByTemplateQueryDialog : Window
    {
        public AddingLeaderByTemplateQueryDialog(IAddingLeaderByTemplateQueryDialogViewModel viewModel)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

            InitializeComponent();
            Keyboard.AddKeyDownHandler(this, OnKeyDown);

            this.DataContext = viewModel;
            // Clicking an item makes the view model raise ItemSelected, which closes the window as
            // accepted.
            viewModel.ItemSelected += OnItemSelected;

            this.ContentRendered += SetFocusOnFirstItem;
        }
        /// <summary>
        /// Устанавливает фокус на элемент списка 
        /// </summary>
        private void SetFocusOnFirstItem(object sender, EventArgs eventArgs)
        {
            // фокус устанавливается на первый item если элементы списка были прегенерированы заранее
            // container всегда null если он еще не был сгенерирован
            if(this.ListOfItemsWithButton.ItemContainerGenerator.ContainerFromItem(this.ListOfItemsWithButton.Items[0]) is ListBoxItem { Focusable: true } listBoxItem )
            {
                // This runs only when the first item's container has already been generated and
                // can take focus. Reading Items[0] assumes the list is not empty.
                this.ListOfItemsWithButton.SelectedItem = this.ListOfItemsWithButton.Items[0];
                listBoxItem.Focus();
            }
        }
        private void OnItemSelected() 
        {
            this.DialogResult = true;
            this.Close();
        }
        private void OnKeyDown(object sender, KeyEventArgs e) 
        {
            if (e.Key == Key.Escape) 
            {
                this.DialogResult = false;
                e.Handled = true;
                this.Close();
            }
            if (e.Key == Key.Enter)
            {
                // Enter without a selection is ignored and left unhandled, so the window stays
                // open.
                if(this.ListOfItemsWithButton.SelectedItem == null)
                {
                    return;
                }
                this.DialogResult = true;
                e.Handled = true;
                this.Close();
            }
        }
    }
}
