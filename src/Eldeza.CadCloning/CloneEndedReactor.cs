/*
 * Collects the results of deep-clone operations and turns them into follow-up copy commands once
 * the current editor command finishes. Each `EndDeepClone` writes clone metadata at once and
 * queues the destination database and object ids as a `DbIdMap`. `CommandEnded`, `CommandCanceled`
 * and `CommandFailed` each drain that queue through `CloneObjects` and then clean up temporary
 * entities. The queue is the only state shared between the clone events and the command events.
 * The other editor events are handled with empty bodies.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.EditorReactors;
using Eldeza.CadPlatform.Services;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Collections.Generic;

namespace Eldeza.CadCloning
{
    [CadReactor]
    internal sealed class CloneEndedReactor : IEditorReactor<IProjectLifetimeTag>
    {
        /// <summary>
        /// Filled only by `EndDeepClone` and emptied only by `CloneObjects`, so several deep clones
        /// during one command add several maps that are all sent together when that command
        /// finishes.
        /// </summary>
        private readonly Queue<DbIdMap> _maps = new();
        private readonly IDwgDocumentObjectCloner _dwgDocumentObjectCloner;

        public CloneEndedReactor(IDwgDocumentObjectCloner dwgDocumentObjectCloner)
        {
            Guard.ThrowIf.Argument.IsNull(dwgDocumentObjectCloner);

            _dwgDocumentObjectCloner = dwgDocumentObjectCloner;
        }

        public void InitialDwgFileOpenComplete(
            CadEnvironment cadEnvironment,
            CadDatabaseCookie database)
        {
        }

        public void BeginDeepClone(
            CadEnvironment cadEnvironment,
            CadDatabaseCookie databaseTo,
            DbIdMappingCookie idMapping)
        {
        }

        public void AbortDeepClone(
            CadEnvironment cadEnvironment,
            DbIdMappingCookie idMapping)
        {
        }

        public void EndDeepClone(
            CadEnvironment cadEnvironment,
            DbIdMappingCookie idMapping)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);
            Guard.ThrowIf.Argument.IsNull(idMapping);

            // Either id is null when the mapping lacks that database, and the null is passed on
            // unchanged.
            var idMappingSourceDatabase = idMapping!.OriginalDatabase?.Id;
            var idMappingDestinationDatabase = idMapping!.DestinationDatabase?.Id;
            // Each mapping entry's key becomes the source id and its value becomes the destination
            // id, so a mapping of A→B and C→D gives the pairs (A,B) and (C,D) and the ids [B,D].
            var idPairs = idMapping!
                .ToConstantList(static idPair => new ObjectIdPair(idPair.Key, idPair.Value));
            var ids = idPairs
                .ToConstantList(static idPair => idPair.DestinationId);
            // The queued map keeps only the destination side, which is all the later copy command
            // needs.
            var map = new DbIdMap(idMappingDestinationDatabase, ids.AsReadOnly());
            _maps.Enqueue(map);

            // Metadata is written during the clone event itself, while the copy command waits
            // until the command finishes.
            SetCloneMetaData(cadEnvironment, idMappingSourceDatabase, idPairs.AsReadOnly());
        }

        public void CommandWillStart(
            CadEnvironment cadEnvironment,
            string interName)
        {
        }

        public void CommandEnded(
            CadEnvironment cadEnvironment,
            string interName)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);

            // Queued maps are sent before the cleanup, so the copy commands run while the
            // temporary entities still exist.
            CloneObjects(cadEnvironment);

            var cadObjectService = cadEnvironment.OpenCadObjectService;
            _dwgDocumentObjectCloner.CleanupTemporaryEntities(cadObjectService);
        }

        public void CommandCanceled(
            CadEnvironment cadEnvironment,
            string interName)
        {
            // The canceled path does the same work as a normal end, so maps queued by an aborted
            // command are still sent and not left for the next command.
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);

            CloneObjects(cadEnvironment);

            var cadObjectService = cadEnvironment.OpenCadObjectService;
            _dwgDocumentObjectCloner.CleanupTemporaryEntities(cadObjectService);
        }

        public void CommandFailed(
            CadEnvironment cadEnvironment,
            string interName)
        {
            // The failed path behaves the same way, flushing the queue and then cleaning up.
            Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);

            CloneObjects(cadEnvironment);

            var cadObjectService = cadEnvironment.OpenCadObjectService;
            _dwgDocumentObjectCloner.CleanupTemporaryEntities(cadObjectService);
        }

        public void EndDwgOpen(
            CadEnvironment cadEnvironment,
            string filename,
            CadDatabaseCookie database)
        {
        }

        public void BeginSave(
            CadEnvironment cadEnvironment,
            CadDatabaseCookie database,
            string intendedName,
            bool isAutoSave)
        {
        }

        public void DatabaseToBeDestroyed(
            CadEnvironment cadEnvironment,
            CadDatabaseCookie database)
        {
        }

        public void DatabaseConstructed(
            CadEnvironment cadEnvironment,
            CadDatabaseCookie database)
        {
        }

        public void SaveComplete(
            CadEnvironment cadEnvironment,
            CadDatabaseCookie database,
            string actualName,
            bool isAutoSave)
        {
        }

        public void BeginQuit(
            CadEnvironment cadEnvironment)
        {
        }

        /// <summary>
        /// Sends one copy-objects command per queued map, in the order the deep clones ended. The
        /// loop stops when the queue is empty, so an empty queue sends nothing.
        /// </summary>
        private void CloneObjects(CadEnvironment cadEnvironment)
        {
            var openService = cadEnvironment.OpenCadObjectService;
            var databaseProvider = cadEnvironment.CadDatabaseProvider;
            var docManager = cadEnvironment.DocManager;

            while (_maps.TryDequeue(out var map))
            {
                _dwgDocumentObjectCloner.SendCopyObjectsCommand(
                    openService,
                    databaseProvider,
                    docManager,
                    map.DestinationDatabaseId,
                    map.DestinationIds);
            }
        }

        /// <summary>
        /// Passes the source database id and every source/destination pair to the cloner. The
        /// cloner then records them on the destination.
        /// </summary>
        private void SetCloneMetaData(CadEnvironment cadEnvironment, CadDatabaseId idMappingSourceDatabase, IReadOnlyCollection<ObjectIdPair> idPairs)
        {
            var openService = cadEnvironment.OpenCadObjectService;
            var databaseProvider = cadEnvironment.CadDatabaseProvider;
            var docManager = cadEnvironment.DocManager;

            _dwgDocumentObjectCloner.SetCloneMetaDataToDestination(
                openService,
                databaseProvider,
                docManager,
                idMappingSourceDatabase,
                idPairs);
        }
    }
}
