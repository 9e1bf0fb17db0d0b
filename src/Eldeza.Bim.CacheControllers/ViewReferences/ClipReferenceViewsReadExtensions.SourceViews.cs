using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.CacheControllers.ViewReferences;

internal static partial class ClipReferenceViewsReadExtensions
{
    /// <summary>
    /// Есть ли среди ссылок вида хотя бы одна, у которой задан вид-источник.
    /// </summary>
    private static bool ContainsClipWithSourceView(ConstantList<IViewClipReference> clipReferences)
    {
        foreach (var clipReference in clipReferences)
        {
            if (!clipReference.SourceViewId.IsEmpty)
                return true;
        }

        return false;
    }
}
