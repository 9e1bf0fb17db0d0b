using System;

namespace Eldeza.CadPlatform.Palettes
{
    /// <summary>
    /// The content of one palette, made by the palette view factory; disposing it releases the
    /// content once its palette is gone.
    /// </summary>
    public interface IPaletteView : IDisposable
    {
    }
}
