namespace Prisarix.Data
{
    /// <summary>
    /// Имя поля сортамента в прежней версии базы данных, из которого читается значение при конвертации.
    /// </summary>
    /// <param name="name">Прежнее имя поля</param>
    public sealed class DataOldDbSortFieldNameAttribute(string name) : DataOldFieldNameAttributeBase(name);
}
