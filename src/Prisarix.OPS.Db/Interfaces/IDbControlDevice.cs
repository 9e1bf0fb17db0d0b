namespace Prisarix.OPS.Db.Interfaces
{
    /// <summary>
    /// Прибор управления (приёмно-контрольный прибор, контроллер).
    /// </summary>
    public interface IDbControlDevice
    {
        /// <summary>
        /// Шлейфы (слоты подключения) прибора
        /// </summary>
        System.Collections.Generic.List<DbTables.DbOpsLinks.DbOpsLink> DbSlotSockets { get; }
    }
}
