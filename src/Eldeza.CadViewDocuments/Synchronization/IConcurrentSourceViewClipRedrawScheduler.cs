using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments.Synchronization;

/// <summary>
/// Has the clips that show a source view redrawn when that view's content changes.
/// </summary>
/// <remarks>
/// Thread safe.
/// </remarks>
internal interface IConcurrentSourceViewClipRedrawScheduler
{
    /// <summary>
    /// Reports the clip instances that show the source view, directly or through the views that show them, as changed.
    /// </summary>
    /// <param name="sourceViewId">The source view whose content changed.</param>
    void RequestRedrawForSourceView(ViewId sourceViewId);
}
