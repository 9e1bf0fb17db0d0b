namespace Prisarix.Data
{
    /// <summary>
    /// Запись базы, путь которой в дереве строится из категории и серии (сортамента).
    /// </summary>
    public interface IDbSeriesCategoryProvider
    {
        /// <summary>
        /// Путь записи в дереве базы
        /// </summary>
        string Category { get; }
    }
}
