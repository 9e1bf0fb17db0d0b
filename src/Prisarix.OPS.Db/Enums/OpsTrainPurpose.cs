namespace Prisarix.OPS.Db.Enums
{
    /// <summary>
    /// Назначение шлейфа (линии) устройства.
    /// </summary>
    public enum OpsTrainPurpose
    {
        /// <summary>Вход</summary>
        Input,
        /// <summary>Выход</summary>
        Output
    }
}
