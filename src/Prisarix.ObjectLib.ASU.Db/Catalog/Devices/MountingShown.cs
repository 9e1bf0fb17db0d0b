/*
 * Shows a property only for on-site installations that need Mounting. InCabinet is not on site and
 * SensingElement maps to EmbeddedPart, so only InField passes.
 */
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

public sealed class MountingShown : IFilterPropertyProvider
{
    readonly IInstalledFieldDevice _device;

    public MountingShown(IInstalledFieldDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        _device = device;
    }

    public bool Visible =>
        _device.Installation.IsOnSite() &&
        _device.Installation.PartKind() == FieldDevicePartKind.Mounting;
}
