namespace Prisarix.OPS.Db.Enums
{
    /// <summary>
    /// Топология шины.
    /// </summary>
    public enum OpsTrainTopologyTypeEnum
    {
        /// <summary>Радиальная</summary>
        Radial,
        /// <summary>Кольцевая</summary>
        Ring
    }
}
