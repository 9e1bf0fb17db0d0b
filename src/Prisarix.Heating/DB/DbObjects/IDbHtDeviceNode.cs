namespace Prisarix.Heating.DB.DbObjects
{
    /// <summary>
    /// Узел обвязки отопительного прибора.
    /// </summary>
    public interface IDbHtDeviceNode
    {
        /// <summary>
        /// Первый элемент узла заданного типа или null.
        /// </summary>
        T? GetChild<T>() where T : class;
    }
}
