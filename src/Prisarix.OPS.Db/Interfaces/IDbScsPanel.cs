namespace Prisarix.OPS.Db.Interfaces
{
    /// <summary>
    /// Панель (плата) устройства СКС.
    /// </summary>
    public interface IDbScsPanel
    {
        /// <summary>
        /// Способ установки панели
        /// </summary>
        Enums.DeviceInstallationType InstallationType { get; }
    }
}
