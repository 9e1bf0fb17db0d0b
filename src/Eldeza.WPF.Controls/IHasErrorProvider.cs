/*
 * Exposes a read-only error flag, which HasErrorBehavior reads and watches for changes.
 */
namespace Eldeza.WPF.Controls;

public interface IHasErrorProvider
{
    public bool HasError { get; }
}
