namespace Prisarix.OPS.Db.Enums
{
    /// <summary>
    /// Вид оповещателя.
    /// </summary>
    public enum OpsNotifierTypeEnum
    {
        /// <summary>Звуковой</summary>
        Sound,
        /// <summary>Речевой</summary>
        Voice,
        /// <summary>Световой</summary>
        Light,
        /// <summary>Указатель</summary>
        Pointer,
        /// <summary>Комбинированный</summary>
        Combined,
        /// <summary>Прочий</summary>
        Other
    }
}
