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
            Guard.ThrowIf.Argument.IsNull(dataSource, nameof(dataSource));
            return dataSource.UserSelect(dataType);
        }
    }
}
