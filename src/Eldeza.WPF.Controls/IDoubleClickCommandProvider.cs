/*
 * Exposes a single read-only command, named for double-click handling.
 */
using System.Windows.Input;

namespace Eldeza.WPF.Controls;

public interface IDoubleClickCommandProvider
{
    ICommand DoubleClickCommand { get; }
}
