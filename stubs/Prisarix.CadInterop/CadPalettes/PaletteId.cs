// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the id of a palette.
using System;

namespace Prisarix.CadInterop.CadPalettes
{
    /// <summary>
    /// Identifies one palette (tab) of a palette set.
    /// </summary>
    public sealed record PaletteId(Guid Value);
}
