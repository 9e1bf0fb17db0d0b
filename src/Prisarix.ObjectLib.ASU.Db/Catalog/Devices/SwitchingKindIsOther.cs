/*
 * Shows a property only while the kind is Other; it gates DbAsuSwitchingDevice.OtherKindName.
 */
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

public sealed class SwitchingKindIsOther : IFilterPropertyProvider
{
    readonly DbAsuSwitchingDevice _device;

    public SwitchingKindIsOther(DbAsuSwitchingDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        _device = device;
    }

    public bool Visible => _device.SwitchingKind == AsuSwitchingKind.Other;
}
