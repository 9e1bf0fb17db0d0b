/*
 * Derives two facts from an installation choice: on site means InField or SensingElement, and only
 * SensingElement needs an embedded part, so InCabinet and InField give Mounting.
 */
namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

public static class AsuDeviceInstallationExtensions
{
    public static bool IsOnSite(this AsuDeviceInstallation installation)
    {
        return installation is AsuDeviceInstallation.InField or AsuDeviceInstallation.SensingElement;
    }

    public static FieldDevicePartKind PartKind(this AsuDeviceInstallation installation)
    {
        if (installation == AsuDeviceInstallation.SensingElement)
            return FieldDevicePartKind.EmbeddedPart;

        return FieldDevicePartKind.Mounting;
    }
}
