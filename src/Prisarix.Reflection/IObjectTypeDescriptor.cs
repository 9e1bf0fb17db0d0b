namespace Prisarix.Reflection
{
    /// <summary>
    /// Описание свойств объекта для окна свойств, обёрнутое вокруг самого объекта.
    /// </summary>
    public interface IObjectTypeDescriptor
    {
        /// <summary>
        /// Описываемый объект
        /// </summary>
        object Object { get; }
    }
}
