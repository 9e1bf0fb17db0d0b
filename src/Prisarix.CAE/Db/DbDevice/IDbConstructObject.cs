namespace Prisarix.CAE.Db.DbDevice
{
    /// <summary>
    /// Запись базы об устройстве, входящем в строительную конструкцию.
    /// </summary>
    public interface IDbConstructObject;
}
