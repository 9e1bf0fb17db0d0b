using Prisarix.Studio.GraphEditor;

namespace Prisarix.CAE.GraphEditor
{
    /// <summary>
    /// Даёт редактору графиков график объекта.
    /// </summary>
    /// <typeparam name="T">Тип объекта</typeparam>
    public interface IPropertyGraphProvider<in T>
    {
        /// <summary>
        /// График объекта.
        /// </summary>
        GraphItem GetGraph(T editObject);
    }
}
