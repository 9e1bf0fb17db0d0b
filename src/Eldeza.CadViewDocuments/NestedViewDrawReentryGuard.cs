/*
 * Tracks per thread which source views are being drawn. TryEnter returns false if the view is
 * already in progress on this thread, and callers pair it with Exit.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments;

internal static class NestedViewDrawReentryGuard
{
    [ThreadStatic]
    private static HashSet<ViewId>? _inProgress;

    public static bool TryEnter(ViewId sourceViewId)
    {
        // ThreadStatic fields start as null on each new thread, so the set is created lazily per
        // thread.
        _inProgress ??= [];
        return _inProgress.Add(sourceViewId);
    }

    public static void Exit(ViewId sourceViewId)
    {
        _inProgress?.Remove(sourceViewId);
    }
}
