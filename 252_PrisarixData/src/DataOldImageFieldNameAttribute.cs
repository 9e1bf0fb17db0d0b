namespace Prisarix.Data
{
    /// <summary>
    /// Имя поля изображения в прежней версии базы данных, из которого читается изображение при конвертации.
    /// </summary>
    public sealed class DataOldImageFieldNameAttribute : DataOldFieldNameAttributeBase
    {
        /// <summary>
        /// Создаёт атрибут с прежним именем поля.
        /// </summary>
        public DataOldImageFieldNameAttribute(string name) : base(name)
        {
        }
    }
}
