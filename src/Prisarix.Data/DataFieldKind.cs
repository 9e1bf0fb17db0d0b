namespace Prisarix.Data
{
    /// <summary>
    /// Вид поля типа данных.
    /// </summary>
    public enum DataFieldKind
    {
        /// <summary>Простое значение</summary>
        Primitive,
        /// <summary>Ссылка на запись другой таблицы</summary>
        Parent,
        /// <summary>Список строк</summary>
        List
    }
}
