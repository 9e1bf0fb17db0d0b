/*
 * Declares what a custom enum editor binds to: an observable list of values, commands to add,
 * remove or move the current value, and error text.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Eldeza.CustomOption.Editor.ViewModels;

public interface IEditCustomEnumViewModel
{
    ObservableCollection<CustomEnumNewValue> RangeValidValues { get; } 

    ICommand AddNewCustomEnumValue { get; }

    ICommand RemoveCurrentCustomEnumValue { get; }

    ICommand MoveUpCurrentCustomEnumValue { get; }

    ICommand MoveDownCurrentCustomEnumValue { get; }

    string ErrorText { get; }
}
