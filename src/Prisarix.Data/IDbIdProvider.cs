namespace Prisarix.Data
{
    /// <summary>
    /// Объект, хранящий идентификатор своей записи в базе данных.
    /// </summary>
    public interface IDbIdProvider
    {
        /// <summary>
        /// Идентификатор записи в базе данных
        /// </summary>
        int DbId { get; set; }
    }
}
