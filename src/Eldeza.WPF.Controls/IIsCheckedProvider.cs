/*
 * Exposes a checked flag that callers can both read and set.
 */
namespace Eldeza.WPF.Controls;

public interface IIsCheckedProvider
{
    bool IsChecked { get; set; }
}
