// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the palette content's advice on keeping keyboard focus.
using System;

namespace Prisarix.CadInterop.CadPalettes
{
    /// <summary>
    /// Tells the host whether the palette should keep keyboard focus (true) or give it back to the
    /// drawing (false).
    /// </summary>
    public interface ICadPaletteFocusAdviser
    {
        event EventHandler<bool>? KeepFocusAdvised;
    }
}
