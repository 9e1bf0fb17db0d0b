namespace Prisarix.OPS.Db.Interfaces
{
    /// <summary>
    /// Устройство с типом, выбираемым из справочника типов.
    /// </summary>
    public interface IDeviceType;
}
