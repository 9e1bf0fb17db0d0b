namespace Prisarix.Data
{
    /// <summary>
    /// Имя поля изображения в прежней версии базы данных, из которого читается изображение при конвертации.
    /// </summary>
    /// <param name="name">Прежнее имя поля</param>
    public sealed class DataOldImageFieldNameAttribute(string name) : DataOldFieldNameAttributeBase(name);
}
