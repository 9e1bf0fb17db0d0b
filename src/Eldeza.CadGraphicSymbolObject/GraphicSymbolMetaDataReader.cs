/*
 * Reads a symbol's description and category from a named object in a drawing's root dictionary.
 * One overload opens the drawing from a path into a temporary database, reads it and disposes it.
 * The other reads from a database that is already open. A drawing without the named object yields
 * an empty description and category rather than an error.
 */
using System;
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
    internal sealed class GraphicSymbolMetaDataReader : IGraphicSymbolMetaDataReader
    {
        public GraphicSymbolMetaData Read(
            DocManager docManager,
            OpenCadObjectService openCadObjectService,
            string documentPath)
        {
            Guard.ThrowIf.Argument.IsNull(documentPath);

            // An unreadable drawing throws here, whereas the preview generator returns false in
            // the same situation.
            if (!docManager.TryReadDatabase(documentPath, out TemporaryDatabase database))
            {
                throw new InvalidOperationException("Could not open the database " + documentPath);
            }

            // The temporary database is disposed only after the inner Read has copied both strings
            // into a new metadata instance.
            using (database)
            {
                CadDatabaseCookie databaseCookie = database.Get();
                return Read(openCadObjectService, databaseCookie);
            }
        }

        public GraphicSymbolMetaData Read(OpenCadObjectService openCadObjectService, CadDatabaseCookie database)
        {
            Guard.ThrowIf.Argument.IsNull(database);

            using (CadObjectCookie<IDbDictionary> root = openCadObjectService.OpenDictionaryOrThrow(database, OpenMode.ForRead))
            {
                // The lookup name must match the entry name the writer uses when it creates the
                // object.
                if (!openCadObjectService.TryOpenObjectByName("GraphicSymbolMetaData", root.Object, OpenMode.ForRead, out GraphicSymbolObject metaData))
                {
                    return new GraphicSymbolMetaData(string.Empty, string.Empty);
                }

                // The opened object is disposed through its cookie in finally, so it is released
                // even if a property getter's read check throws.
                CadObjectCookie<GraphicSymbolObject> graphicSymbolCookie = metaData.ToCookie();

                try
                {
                    return new GraphicSymbolMetaData(metaData.Description, metaData.Category);
                }
                finally
                {
                    graphicSymbolCookie.Dispose();
                }
            }
        }
    }
}
