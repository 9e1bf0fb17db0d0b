// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the sides a palette set may dock to.
using System;

namespace Prisarix.CadInterop.CadPalettes
{
    /// <summary>
    /// Flags of the sides a palette set may dock to; several sides are OR-ed together.
    /// </summary>
    [Flags]
    public enum DockingMode
    {
        Left = 1,
        Top = 2,
        Right = 4,
        Bottom = 8,
    }
}
