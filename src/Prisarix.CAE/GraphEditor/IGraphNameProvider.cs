namespace Prisarix.CAE.GraphEditor
{
    /// <summary>
    /// Даёт имя графика, которым окно свойств показывает свойство-график объекта.
    /// </summary>
    public interface IGraphNameProvider
    {
        /// <summary>
        /// Имя графика редактируемого объекта.
        /// </summary>
        string GetGraphName(object editedObject);
    }
}
