// Stand-in for the CAD host's interop library (Prisarix.CadInterop): what input a drag accepts.
using System;

namespace Prisarix.CadInterop.Jiging
{
    /// <summary>
    /// Input a drag accepts, combined as flags.
    /// </summary>
    [Flags]
    public enum UserInputControls
    {
        None = 0,
        Accept = 1,
        AcceptMouseUpAsPoint = 2,
        EmptyInputIsOk = 4,
        Keywords = 8,
        NoZeroResponseAccepted = 16,
        NullResponseAccepted = 32,
        UseBasePoint = 64,
        UseBasePointElevationSettingDisabled = 128,
        Accept3dCoordinates = 256
    }
}
