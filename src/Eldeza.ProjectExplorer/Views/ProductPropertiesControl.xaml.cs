using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using System.Windows;
using System.Windows.Controls;

namespace Eldeza.ProjectExplorer.Views
{
    /// <summary>
    ///     Элемент управления ProductPropertiesControl.
    /// </summary>
    public sealed partial class ProductPropertiesControl
    {
        /// <summary>
        ///     Создаёт элемент управления PropertiesControl.
        /// </summary>
        public ProductPropertiesControl()
        {
            InitializeComponent();
        }

        private void OnPropertiesFilterChanged(object sender, TextChangedEventArgs e)
        {
            PropertiesTree.UpdateLayout();
            var viewModel = (IConcurrentProductPropertiesViewModel) DataContext;
            if (viewModel.SelectedItem != null)
            {
                PropertiesTree.BringIntoView(viewModel.SelectedItem);
            }
        }
    }
}
