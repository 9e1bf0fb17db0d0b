using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Bim.CacheControllers.ViewReferences
{
    sealed partial class ConcurrentClipReferenceSourceViewsRouterSubscriber
    {
        /// <summary>
        /// Пары «вид отсечения — вид-источник» для коллектора ссылок видов-источников: каждая ссылка,
        /// у которой задан вид-источник, под идентификатором своего семейства.
        /// </summary>
        private static ConstantList<ViewClipEntry> CollectClipEntries(ReadOnlyList<IViewClipReference> clipReferences)
        {
            var builder = ConstantList.CreateBuilder<ViewClipEntry>(clipReferences.Count);
            foreach (var clipReference in clipReferences)
            {
                if (!clipReference.SourceViewId.IsEmpty)
                    builder.Add(new ViewClipEntry(clipReference.FamilyId.AsUntyped(), clipReference.SourceViewId));
            }

            return builder.MoveToConstant();
        }

        /// <summary>
        /// Рёбра структуры видов отсечения: от вида-источника к ссылке, с её размещением и размещением
        /// содержимого вида-источника в ней.
        /// </summary>
        private static ConstantList<ViewClipReferenceEdge> CollectEdges(ReadOnlyList<IViewClipReference> clipReferences)
        {
            var builder = ConstantList.CreateBuilder<ViewClipReferenceEdge>(clipReferences.Count);
            foreach (var clipReference in clipReferences)
            {
                if (!clipReference.SourceViewId.IsEmpty)
                    builder.Add(new ViewClipReferenceEdge(clipReference.SourceViewId, clipReference.Transformation,
                        clipReference.ContentTransformation, clipReference.FamilyId));
            }

            return builder.MoveToConstant();
        }
    }
}
