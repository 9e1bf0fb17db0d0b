namespace Prisarix.OPS.Db.Interfaces
{
    /// <summary>
    /// Запись с перечнем схем DWG.
    /// </summary>
    public interface IDbDwgSchemaListObject;
}
