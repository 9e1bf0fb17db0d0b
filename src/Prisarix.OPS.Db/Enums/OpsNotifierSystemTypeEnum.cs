namespace Prisarix.OPS.Db.Enums
{
    /// <summary>
    /// Система, к которой относится оповещатель.
    /// </summary>
    public enum OpsNotifierSystemTypeEnum
    {
        /// <summary>Пожарная</summary>
        FIRE,
        /// <summary>Охранная</summary>
        SECURITY
    }
}
