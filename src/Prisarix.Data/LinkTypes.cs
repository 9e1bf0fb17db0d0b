namespace Prisarix.Data
{
    /// <summary>
    /// Способ соединения труб.
    /// </summary>
    public enum LinkTypes
    {
        /// <summary>Соединение фитингами</summary>
        Fitting
    }
}
