namespace Prisarix.DbUtils.Attributes
{
    /// <summary>
    /// Вид сохранения свойства объекта вместе с записью базы.
    /// </summary>
    public enum DbSerializablePropertyType
    {
        /// <summary>Вид не указан: определяется по типу свойства</summary>
        NotMarked,
        /// <summary>Простое значение</summary>
        Primitive,
        /// <summary>Ссылка на родительскую запись</summary>
        Parent,
        /// <summary>Ссылка на запись базы</summary>
        Link,
        /// <summary>Список ссылок на записи базы</summary>
        ListLink,
        /// <summary>Запись базы целиком</summary>
        FullDbObject,
        /// <summary>Значение, заданное конструктором</summary>
        Designed
    }
}
