using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.ViewReferences;

/// <summary>
///     Коллектор кэша типа SourceViewClipReferencesCache, который реагирует на события системы данных 
///     для протоколирования используемых видов отсечения.
/// </summary>
/// <remarks>
///     Thread Safety
/// </remarks>
public interface IConcurrentSourceViewClipReferencesCollector
{
    /// <summary>
    ///     При изменении состава видов отсечения обновляет ссылки в этом коллекторе.
    /// </summary>
    /// <param name="hostViewId">Представление, изменившее состав видов отсечения и.е. 3Д-вид.</param>
    /// <param name="entries">Обновленные виды отсечения.</param>
    void OnViewClipsChanged(ViewId hostViewId, ConstantList<ViewClipEntry> entries);

    /// <summary>
    ///     Забывает представление
    /// </summary>
    /// <param name="hostViewId">Представление, изменившее состав видов отсечения и.е. 3Д-вид.</param>
    void ForgetView(ViewId hostViewId);
}
