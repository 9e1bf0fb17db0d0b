// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the id of a palette set.
using System;

namespace Prisarix.CadInterop.CadPalettes
{
    /// <summary>
    /// Identifies one palette set (dockable window).
    /// </summary>
    public sealed record PaletteSetId(Guid Value);
}
