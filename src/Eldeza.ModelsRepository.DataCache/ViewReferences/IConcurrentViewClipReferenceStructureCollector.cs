using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.ViewReferences;

/// <summary>
///     Коллектор кэша типа ViewClipReferenceStructure, который реагирует на события системы данных
///     для записи состав видов отсечения.
/// </summary>
/// <remarks>
///     Thread Safety
/// </remarks>
public interface IConcurrentViewClipReferenceStructureCollector
{
    /// <summary>
    ///     При изменении состава видов отсечения 3Д-вида обновляет соответствующую запись.
    /// </summary>
    /// <param name="hostViewId">Представление, изменившее состав видов отсечения и.е. 3Д-вид.</param>
    /// <param name="edges">Обновленные ребра структуры видов отсечений.</param>
    void OnViewClipsChanged(ViewId hostViewId, ConstantList<ViewClipReferenceEdge> edges);

    /// <summary>
    ///     Забывает представление
    /// </summary>
    /// <param name="hostViewId">Представление, изменившее состав видов отсечения и.е. 3Д-вид.</param>
    void ForgetView(ViewId hostViewId);
}
