namespace Prisarix.PipingDB.Valves
{
    /// <summary>
    /// Вид муфты.
    /// </summary>
    public enum MuffType
    {
        /// <summary>Прямая муфта</summary>
        Straight,
        /// <summary>Переходная муфта</summary>
        Reducing
    }
}
