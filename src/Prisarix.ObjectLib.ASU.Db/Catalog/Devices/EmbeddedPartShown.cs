/*
 * Shows a property only when the device's installation maps to EmbeddedPart, which happens only
 * for SensingElement.
 */
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

public sealed class EmbeddedPartShown : IFilterPropertyProvider
{
    readonly IInstalledFieldDevice _device;

    public EmbeddedPartShown(IInstalledFieldDevice device)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        _device = device;
    }

    public bool Visible => _device.Installation.PartKind() == FieldDevicePartKind.EmbeddedPart;
}
