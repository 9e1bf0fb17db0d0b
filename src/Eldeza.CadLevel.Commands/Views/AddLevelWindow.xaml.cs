/*
 * Modal add-level window. The view model becomes its DataContext before InitializeComponent, so
 * XAML bindings resolve against it immediately.
 */
using Eldeza.CadLevel.Commands.ViewModels;
using System.Windows;

namespace Eldeza.CadLevel.Commands.Views
{
    public sealed partial class AddLevelWindow : Window
    {
        public AddLevelWindow(IConcurrentAddLevelViewModel addLevelViewModel)
        {
            Guard.ThrowIf.Argument.IsNull(addLevelViewModel, nameof(addLevelViewModel));

            DataContext = addLevelViewModel;
            InitializeComponent();
        }
    }
}
