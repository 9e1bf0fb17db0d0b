/*
 * Exposes the WPF FrameworkElement that backs a palette view.
 */
using System.Windows;

namespace Eldeza.CadPalettes.Implementation;

internal interface IPaletteViewInternal
{
    FrameworkElement UIElement { get; }
}
