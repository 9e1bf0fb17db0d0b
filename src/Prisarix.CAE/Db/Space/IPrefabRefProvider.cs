using Prisarix.CAE.Db.DbDevice;

namespace Prisarix.CAE.Db.Space
{
    /// <summary>
    /// Запись базы, ссылающаяся на сборочную единицу.
    /// </summary>
    public interface IPrefabRefProvider
    {
        /// <summary>
        /// Сборочная единица записи
        /// </summary>
        DbPrefabModelKit? DbPrefabRef { get; set; }
    }
}
