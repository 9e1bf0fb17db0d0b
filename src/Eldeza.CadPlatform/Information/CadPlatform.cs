using System;
using JetBrains.Annotations;

namespace Eldeza.CadPlatform.Information
{
    /// <summary>
    /// A flags enum, so values can be combined; the attribute gives the process name of each CAD.
    /// </summary>
    [PublicAPI]
    [Flags]
    public enum CadPlatform
    {
        Unknown = 0,

        [CadProcessName("acad")]
        AutoCad = 1,

        [CadProcessName("ncad")]
        EvviVel = 2,

        [CadProcessName("bricscad")]
        BricsCad = 4,

        /// <summary>
        /// AutoCAD Map 3D runs as the AutoCAD process, so the process name does not tell it apart and
        /// GetPlatform reports AutoCad for it.
        /// </summary>
        AutocadMap = 8
    }
}
