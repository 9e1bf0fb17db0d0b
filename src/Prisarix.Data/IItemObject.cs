namespace Prisarix.Data
{
    /// <summary>
    /// Запись базы, представленная объектом своего типа данных.
    /// </summary>
    public interface IItemObject
    {
        /// <summary>
        /// Объект записи, собранный из значений её полей
        /// </summary>
        object Object { get; }

        /// <summary>
        /// Сохраняет значения полей объекта в запись.
        /// </summary>
        void SaveObject(object obj);

        /// <summary>
        /// Сохраняет значения полей объекта в запись; <paramref name="notify"/> — сообщать ли об изменении записи.
        /// </summary>
        void SaveObject(object obj, bool notify);
    }
}
