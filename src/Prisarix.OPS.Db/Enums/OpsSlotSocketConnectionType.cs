namespace Prisarix.OPS.Db.Enums
{
    /// <summary>
    /// Способ подключения к слоту.
    /// </summary>
    public enum OpsSlotSocketConnectionType
    {
        /// <summary>Кабелем</summary>
        Cable,
        /// <summary>В слот</summary>
        Slot
    }
}
