namespace Prisarix.OPS.Db.Interfaces
{
    /// <summary>
    /// Запись об устройстве с габаритами.
    /// </summary>
    public interface IObjectWithDimensions;
}
