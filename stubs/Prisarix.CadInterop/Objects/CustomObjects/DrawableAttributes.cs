// Stand-in for the CAD host's interop library (Prisarix.CadInterop): what a drawn custom entity tells the host about itself.
using System;

namespace Prisarix.CadInterop.Objects.CustomObjects
{
    [Flags]
    public enum DrawableAttributes
    {
        None = 0,
        IsCompoundObject = 1,
        UsesCustomGripPoints = 2,
        UsingSubElementHighlighting = 4,
        HasSaveData = 8,
        CanSnap = 16,
        Select = 32,
        kFakeObject = 64
    }
}
