namespace Prisarix.Data
{
    /// <summary>
    /// Предварительный фильтр записей типа данных.
    /// </summary>
    public interface IDataTypePreFilter
    {
        /// <summary>
        /// Показывать ли запись.
        /// </summary>
        bool DataTypeFilter(object dbObj);
    }
}
