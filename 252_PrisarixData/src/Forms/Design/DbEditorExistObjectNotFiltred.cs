namespace Prisarix.Data.Forms.Design
{
    /// <summary>
    /// Редактор поля-ссылки, предлагающий выбрать любую существующую запись типа поля (без фильтра).
    /// </summary>
    public sealed class DbEditorExistObjectNotFiltred
    {
        /// <summary>
        /// Выбирает запись типа <paramref name="dataType"/>; null — пользователь отказался.
        /// </summary>
        public IDataObject? Choose(IDataSource dataSource, System.Type dataType)
        {
            System.ArgumentNullException.ThrowIfNull(dataSource);
            return dataSource.UserSelect(dataType);
        }
    }
}
