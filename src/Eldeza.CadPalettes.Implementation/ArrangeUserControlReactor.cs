/*
 * Re-runs WPF layout on a hosted element whenever the palette reports a new size, so that the
 * element fills the palette.
 */
using System.Windows;
using Guard;
using Prisarix.CadInterop.CadPalettes;

namespace Eldeza.CadPalettes.Implementation;

internal sealed class ArrangeUserControlReactor : ICadPaletteReactor
{
    private readonly UIElement _element;

    private readonly double _scaleFactorX;

    private readonly double _scaleFactorY;

    internal ArrangeUserControlReactor(UIElement element, double scaleFactorX, double scaleFactorY)
    {
        ThrowIf.Argument.IsNull(element);
        _element = element;
        _scaleFactorX = scaleFactorX;
        _scaleFactorY = scaleFactorY;
    }

    public void OnSizeChanged(CadPaletteDimensions dimensions)
    {
        // Dividing by the device scale turns pixels into WPF units, so 300×200 at scale 1.5 gives
        // 200×133.3.
        var size = new Size(dimensions.Width / _scaleFactorX, dimensions.Height / _scaleFactorY);
        _element.Measure(size);
        var rect = new Rect(size);
        _element.Arrange(rect);
    }
}
