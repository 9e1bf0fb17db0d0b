namespace Prisarix.OPS.Db.Enums
{
    /// <summary>
    /// Вид устройства видеонаблюдения.
    /// </summary>
    public enum OpsVideoDeviceTypeEnum
    {
        /// <summary>Коммутатор</summary>
        COMMUTATOR,
        /// <summary>Мультиплексор</summary>
        MUX,
        /// <summary>Квадратор</summary>
        QUADRATOR,
        /// <summary>Видеоразветвитель</summary>
        VIDEO_SPLITTER,
        /// <summary>Прочее</summary>
        OTHER
    }
}
