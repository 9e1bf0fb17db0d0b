using System.Windows;

namespace Eldeza.Core.Wpf;

/// <summary>
/// Shows the plug-in's non-modal windows over the CAD window.
/// </summary>
public interface INonModalWindowService
{
    /// <summary>
    /// Shows the window, owned by the CAD window, without waiting for it to close.
    /// </summary>
    void ShowOnOwner(Window window);
}
