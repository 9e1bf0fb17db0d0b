namespace Prisarix.CAE.Db.DbDevice
{
    /// <summary>
    /// Запись базы об устройстве с заданным положением точек подключения.
    /// </summary>
    public interface IDbConnectionPositionInfo;
}
