/*
 * Exposes the installation that the part-kind visibility filters read.
 */
namespace Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

public interface IInstalledFieldDevice
{
    AsuDeviceInstallation Installation { get; }
}
