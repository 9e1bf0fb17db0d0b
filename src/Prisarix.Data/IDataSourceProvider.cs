namespace Prisarix.Data
{
    /// <summary>
    /// Объект, знающий свой источник данных.
    /// </summary>
    public interface IDataSourceProvider
    {
        /// <summary>
        /// Источник данных
        /// </summary>
        IDataSource DataSource { get; }
    }
}
