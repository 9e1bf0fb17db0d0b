/*
 * When a database is attached to a view document, this erases every block table record whose name
 * starts with a fixed graphic-symbol prefix. The work is done under the document's lock when the
 * database has a document. Only if at least one record was erased does it ask the document
 * reference to update its entities.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Services;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using System;

namespace Eldeza.CadViewDocuments
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentGraphicSymbolInvalidator : IConcurrentDatabaseAttachReactor
    {
        /// <summary>
        /// Opens the block table and its records for write. The name check is ordinal and therefore
        /// case-sensitive. The method returns true only if at least one record matched.
        /// </summary>
        private static bool TryEraseExistingGraphicSymbolBlockTableRecords(OpenCadObjectService openCadObjectService, CadDatabaseCookie database)
        {
            var isGraphicSymbolErased = false;

            using var blockTableCookie = openCadObjectService.OpenBlockTableOrThrow(database, OpenMode.ForWrite);
            using var recordsIterator = openCadObjectService.OpenTableRecordsOrThrow(blockTableCookie.Object, OpenMode.ForWrite);

            foreach (var record in recordsIterator)
            {
                // The cookie is created before the name test, so every record, matched or skipped,
                // is released at the end of its iteration.
                using var recordCookie = record.ToCookie();
                if (!record.Name.StartsWith("EldezaGraphicSymbol", StringComparison.Ordinal))
                {
                    continue;
                }

                record.Erase(true);
                isGraphicSymbolErased = true;
            }

            return isGraphicSymbolErased;
        }

        public void DatabaseAttached(CadEnvironment cadEnvironment, CadDatabaseCookie database, DwgViewDocumentReference documentReference)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
            Guard.ThrowIf.Argument.IsNull(database, nameof(database));

            // A database without a document yields null here. In that case the using statement has
            // nothing to lock, and erasing goes ahead unlocked.
            var documentCookie = cadEnvironment.DocManager.Document(database);
            using var documentLocker = documentCookie?.LockIt();

            EraseExistingGraphicSymbolBlockTableRecords(cadEnvironment.OpenCadObjectService, database, documentReference);
        }

        private static void EraseExistingGraphicSymbolBlockTableRecords(OpenCadObjectService openCadObjectService, CadDatabaseCookie database, DwgViewDocumentReference documentReference)
        {
            // Entities are refreshed only when something was actually erased, which avoids an
            // update on databases with no such records.
            if (TryEraseExistingGraphicSymbolBlockTableRecords(openCadObjectService, database))
            {
                documentReference.UpdateEntities();
            }
        }
    }
}
