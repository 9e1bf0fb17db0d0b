namespace Prisarix.Kit.Editors
{
    /// <summary>
    /// Выбирает объект, который редактор открывает для редактируемого свойства.
    /// </summary>
    public interface IObjectSelector
    {
        /// <summary>
        /// Объект для редактирования или null, если его нет.
        /// </summary>
        object? Select(object owner);
    }
}
