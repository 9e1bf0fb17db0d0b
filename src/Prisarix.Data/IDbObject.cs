namespace Prisarix.Data
{
    /// <summary>
    /// Запись базы данных: объект типа данных с именем.
    /// </summary>
    public interface IDbObject
    {
        /// <summary>
        /// Наименование записи
        /// </summary>
        string DbName { get; set; }

        /// <summary>
        /// Отображаемый текст записи
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Идентификатор записи в базе данных
        /// </summary>
        int DbId { get; }

        /// <summary>
        /// Запоминает пустую запись своего типа, на которую указывают ссылки без записи.
        /// </summary>
        void SetEmptyObject(IDbObject emptyObject);
    }
}
