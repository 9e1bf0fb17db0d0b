namespace Prisarix.OPS.Db.Interfaces
{
    /// <summary>
    /// Запись о коробке (шкафе).
    /// </summary>
    public interface IDbBoxObject;
}
