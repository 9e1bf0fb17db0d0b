/*
 * Stores a symbol's description and category in the drawing's root dictionary under a fixed entry
 * name. It creates and appends a new object when the entry is missing, so repeated writes keep
 * updating a single entry.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.GraphicSymbol;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadGraphicSymbolObject
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class GraphicSymbolMetaDataWriter : IGraphicSymbolMetaDataWriter
    {
        public void Write(
            OpenCadObjectService openCadObjectService,
            CadDocumentCookie document,
            GraphicSymbolMetaData newMetaData)
        {
            Guard.ThrowIf.Argument.IsNull(document);
            Guard.ThrowIf.Argument.IsNull(newMetaData);

            // The dictionary is opened for write because a missing entry has to be added to it.
            using (CadObjectCookie<IDbDictionary> root = openCadObjectService.OpenDictionaryOrThrow(document.Database, OpenMode.ForWrite))
            {
                GraphicSymbolObject? metaData = null;

                try
                {
                    // When the lookup fails, metaData is replaced by a newly created, appended
                    // object; either way the setters below get an object open for write, which
                    // their checks require.
                    if (!openCadObjectService.TryOpenObjectByName("GraphicSymbolMetaData", root.Object, OpenMode.ForWrite, out metaData))
                    {
                        metaData = CadPrimitivesFactory
                            .CreateObject<GraphicSymbolObject>(root.Object.NewEntry<GraphicSymbolObject>("GraphicSymbolMetaData"))
                            .Append();
                    }

                    metaData.Description = newMetaData.Description;
                    metaData.Category = newMetaData.Category;
                }
                finally
                {
                    // Close runs even when a setter throws, for example on a null value, and the
                    // null check covers a failure before any object was assigned.
                    metaData?.Close();
                }
            }
        }
    }
}
