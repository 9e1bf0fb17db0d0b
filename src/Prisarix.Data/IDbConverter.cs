namespace Prisarix.Data
{
    /// <summary>
    /// Конвертер таблицы при обновлении базы данных до новой версии.
    /// </summary>
    public interface IDbConverter
    {
        /// <summary>
        /// Конвертирует записи таблицы.
        /// </summary>
        void Convert(IDataTypedSource dataTypedSource);

        /// <summary>
        /// Уровень приоритета: конвертеры с меньшим уровнем выполняются раньше
        /// </summary>
        int PriorityLevel { get; }
    }
}
