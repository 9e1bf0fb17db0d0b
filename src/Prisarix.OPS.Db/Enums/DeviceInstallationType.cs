namespace Prisarix.OPS.Db.Enums
{
    /// <summary>
    /// Способ установки устройства.
    /// </summary>
    public enum DeviceInstallationType
    {
        /// <summary>Стационарно</summary>
        Stationary,
        /// <summary>В слот стойки</summary>
        Slot
    }
}
