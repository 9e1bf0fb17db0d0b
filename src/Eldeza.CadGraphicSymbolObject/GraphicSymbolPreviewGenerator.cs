/*
 * Renders a 50 by 50 bitmap preview of a graphic symbol drawing to the given path and returns
 * false only when the drawing cannot be opened.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.GraphicSymbol;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadGraphicSymbolObject
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class GraphicSymbolPreviewGenerator : IGraphicSymbolPreviewGenerator
    {
        private readonly IConcurrentAccessor _concurrentAccessor;
        public GraphicSymbolPreviewGenerator(
            IConcurrentAccessor concurrentAccessor)
        {
            Guard.ThrowIf.Argument.IsNull(concurrentAccessor);
            _concurrentAccessor = concurrentAccessor;
        }

        public bool TryCreate(DocManager docManager, string graphicSymbolPath, string bmpPath)
        {
            Guard.ThrowIf.Argument.IsNull(graphicSymbolPath);
            Guard.ThrowIf.Argument.IsNull(bmpPath);

            // An unreadable drawing yields false rather than an exception; the cache creator turns
            // this into a warning.
            if (!docManager.TryReadDatabase(graphicSymbolPath, out TemporaryDatabase temporaryDatabase))
            {
                return false;
            }

            using (temporaryDatabase)
            {
                // The snapshot is taken inside the accessor's write-access block while the
                // temporary database is still open.
                _concurrentAccessor.PerformWithWriteAccess
                (
                    () =>
                    {
                        CadDatabaseCookie database = temporaryDatabase.Get();
                        // The size is always 50 by 50, whatever the drawing's extent, and
                        // exceptions from saving propagate instead of turning into false.
                        database.SaveSnapshotToBMP(bmpPath, 50, 50);
                    }
                );

                // True is returned once the write-access call finishes, without checking that the
                // bitmap file exists.
                return true;
            }
        }
    }
}
