namespace Prisarix.OPS.Db.Interfaces
{
    /// <summary>
    /// Устройство в корпусе (оболочке), для которого задаётся вид корпуса.
    /// </summary>
    public interface IShellable;
}
