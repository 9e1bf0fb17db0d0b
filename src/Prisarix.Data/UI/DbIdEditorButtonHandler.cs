namespace Prisarix.Data.UI
{
    /// <summary>
    /// Обработчик кнопки выбора записи у поля-ссылки: предлагает пользователю выбрать запись того
    /// же типа из источника данных.
    /// </summary>
    public sealed class DbIdEditorButtonHandler
    {
        /// <summary>
        /// Выбирает запись для поля-ссылки типа <paramref name="dataType"/>; null — пользователь отказался.
        /// </summary>
        public IDataObject? Choose(IDataSource dataSource, System.Type dataType)
        {
            Guard.ThrowIf.Argument.IsNull(dataSource, nameof(dataSource));
            return dataSource.UserSelect(dataType);
        }
    }
}
