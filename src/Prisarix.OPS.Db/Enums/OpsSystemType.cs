namespace Prisarix.OPS.Db.Enums
{
    /// <summary>
    /// Система, к которой относится связь (прежнее поле базы).
    /// </summary>
    public enum OpsSystemType
    {
        /// <summary>Не задана</summary>
        NO,
        /// <summary>Любая</summary>
        ANY,
        /// <summary>Пожарная сигнализация</summary>
        FIRE,
        /// <summary>Охранная сигнализация</summary>
        SECURITY,
        /// <summary>Охранно-пожарная сигнализация</summary>
        FIRE_SECURITY,
        /// <summary>Оповещение</summary>
        NOTIFY,
        /// <summary>Контроль доступа</summary>
        SCA,
        /// <summary>Технологическая</summary>
        TECHNIC
    }
}
