using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadCloning;

/// <summary>
/// Defines the methods required to copy the cad objects and metadata from the source DWG document.
/// </summary>
internal interface IDwgDocumentObjectCloner
{
    /// <summary>
    /// Sends the copy objects command to the CAD drawing service.
    /// </summary>
    /// <param name="openService">The open object service.</param>
    /// <param name="databaseProvider">The database Provider.</param>
    /// <param name="docManager">The document manager.</param>
    /// <param name="idMappingDestinationDatabase">The ID mapping destination database to copy the objects to.</param>
    /// <param name="ids">The list of object IDs to copy.</param>
    void SendCopyObjectsCommand(
        OpenCadObjectService      openService,
        CadDatabaseProvider        databaseProvider,
        DocManager                 docManager,
        CadDatabaseId              idMappingDestinationDatabase,
        IReadOnlyCollection<ObjectId> ids
    );

    /// <summary>
    /// Cleans up the temporary entities after copying.
    /// </summary>
    /// <param name="openService">The open Object service.</param>
    void CleanupTemporaryEntities(OpenCadObjectService openService);

    /// <summary>
    /// Sets the clone meta data to the destination.
    /// </summary>
    /// <param name="openService">The open service.</param>
    /// <param name="databaseProvider">The database provider.</param>
    /// <param name="docManager">The document manager.</param>
    /// <param name="idMappingSourceDatabase">The ID mapping source database containing the applicable documents.</param>
    /// <param name="idPairs">The list of ID pairs mapping the source and destination IDs.</param>
    void SetCloneMetaDataToDestination(OpenCadObjectService openService, CadDatabaseProvider databaseProvider,
                                       DocManager            docManager, CadDatabaseId           idMappingSourceDatabase,
                                       IReadOnlyCollection<ObjectIdPair> idPairs);
}
