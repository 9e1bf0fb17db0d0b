// Stand-in for the CAD host's interop library (Prisarix.CadInterop): how an input point was got.
using System;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Flags telling how the host got an input point.
    /// </summary>
    [Flags]
    public enum PointHistory
    {
        None = 0,
        Keyboard = 1 << 0,
        Cord = 1 << 1,
        OrthoActive = 1 << 2,
        Osnapped = 1 << 3,
        LastPointIsNotSet = 1 << 4,
        MouseClickWithCtrlShiftKeys = 1 << 5,
    }
}
