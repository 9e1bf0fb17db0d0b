namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Правило видимости свойства в окне свойств, вычисляемое по объекту-владельцу.
    /// </summary>
    public interface IFilterPropertyProvider
    {
        /// <summary>
        /// Видимо ли свойство
        /// </summary>
        bool Visible { get; }
    }
}
