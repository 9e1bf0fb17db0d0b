using System.Windows;
using Eldeza.CadPlatform.Palettes;

namespace Eldeza.CadPalettes.Implementation;

public interface IConcurrentPaletteViewFactory
{
    /// <summary>
    /// Builds a view of the given element type from the constructor arguments; the view is
    /// enabled only while the project manager is not busy.
    /// </summary>
    IPaletteView CreateProjectRelatedPalette<TType>(params object[] args) where TType : FrameworkElement;
}
