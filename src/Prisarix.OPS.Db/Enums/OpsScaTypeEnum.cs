namespace Prisarix.OPS.Db.Enums
{
    /// <summary>
    /// Вид устройства контроля доступа.
    /// </summary>
    public enum OpsScaTypeEnum
    {
        /// <summary>Считыватель на вход</summary>
        ENTRANCE_CHECKER,
        /// <summary>Считыватель на выход</summary>
        EXIT_CHECKER,
        /// <summary>Кнопка выхода</summary>
        BUTTON_ON_EXIT,
        /// <summary>Прочее</summary>
        OTHER
    }
}
