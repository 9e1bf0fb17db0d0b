using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Eldeza.Product.Gui.ViewModels;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.WPF.Controls.MultiSelectTreeView;

namespace Eldeza.PropertyPage.FormulaEditing.ViewModels;

/// <summary>
/// A dialog that picks a property of another object from the product tree: the tree, the selected
/// object's properties and the command that sets the dependency.
/// </summary>
public interface IConcurrentDependencySettingViewModel : IConcurrentProductStructureViewModel, INotifyPropertyChanged
{
    ObservableCollection<PropertyDescriptionDataViewModel> Properties { get; }

    PropertyDescriptionDataViewModel? SelectedProperty { get; set; }

    string ExpressionType { get; }

    ICommand SetDependencyCommand { get; }

    ProductStructureItem ProductItemViewModel { get; }

    SelectionMode SelectionMode { get; }

    IFilterProvider FilterProvider { get; }

    IContextMenuProvider? ContextMenuProvider { get; }
}
