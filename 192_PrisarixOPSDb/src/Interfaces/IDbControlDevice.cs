namespace Prisarix.OPS.Db.Interfaces
{
    /// <summary>
    /// Прибор управления (приёмно-контрольный прибор, контроллер).
    /// </summary>
    public interface IDbControlDevice
    {
    }
}
