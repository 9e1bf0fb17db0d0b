using Eldeza.Geometry.Axes;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Reduces candidates that share the same product and insertion parameters to a single element, so
/// callers do not offer identical geometry twice.
/// </summary>
public interface IConcurrentJointElementSelector
{
    /// <summary>
    /// Выбрать соединительные элементы, которые имеют разные продукты/параметры вставки.
    /// </summary>
    /// <param name="jointElements"> Соединительные элементы. </param>
    /// <returns> Выбранные соединительные элементы. </returns>
    ConstantList<JointElement> SelectDistinctByGeometry(IReadOnlyList<JointElement> jointElements);
}
