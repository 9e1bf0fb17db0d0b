/*
 * Refreshes document titles after saves. SaveComplete records the saved database's id in a set.
 * CommandEnded later resolves each recorded id to its database and then to its open document, asks
 * the title modifier to update that title, and empties the set. Title updates are therefore
 * deferred until a command ends. Several saves of the same database before then lead to a single
 * update.
 */
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.EditorReactors;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using System.Diagnostics.Contracts;

namespace Eldeza.CadViewDocuments;

[CadReactor]
internal sealed class DocumentTitleModifierSaveReactor : IEditorReactor<IProjectLifetimeTag>
{
    private readonly IConcurrentDocumentTitleModifier _documentTitleModifier;
    /// <summary>
    /// Being a set, it turns repeated saves of one database, for example two saves followed by one
    /// CommandEnded, into one entry and one title update.
    /// </summary>
    private readonly HashSet<CadDatabaseId> _savedDocumentIds = new();

    public DocumentTitleModifierSaveReactor(IConcurrentDocumentTitleModifier documentTitleModifier)
    {
        Guard.ThrowIf.Argument.IsNull(documentTitleModifier);
        Contract.EndContractBlock();

        _documentTitleModifier = documentTitleModifier;
    }

    public void CommandWillStart(CadEnvironment cadEnvironment, string interName)
    {

    }

    public void CommandEnded(CadEnvironment cadEnvironment, string interName)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

        DocManager docManager = cadEnvironment.DocManager;
        CadDatabaseProvider cadDatabaseProvider = cadEnvironment.CadDatabaseProvider;
        foreach (CadDatabaseId databasePairId in _savedDocumentIds)
        {
            // Ids whose database can no longer be provided, or which has no open document, are
            // skipped without error.
            if (cadDatabaseProvider.TryProvide(databasePairId, out CadDatabaseCookie? viewDatabase))
            {
                CadDocumentCookie? document = docManager.Document(viewDatabase);
                if (document != null)
                {
                    _documentTitleModifier.UpdateDocumentTitle(document);
                }
            }
        }
        // The set is cleared even when entries were skipped, so those titles are never retried.
        _savedDocumentIds.Clear();
    }

    /// <summary>
    /// Canceled and failed commands do not flush the set; recorded ids wait for the next
    /// CommandEnded.
    /// </summary>
    public void CommandCanceled(CadEnvironment cadEnvironment, string interName)
    {
        
    }

    public void CommandFailed(CadEnvironment cadEnvironment, string interName)
    {
        
    }

    public void EndDwgOpen(CadEnvironment cadEnvironment, string filename, CadDatabaseCookie database)
    {
        
    }

    public void BeginSave(CadEnvironment cadEnvironment, CadDatabaseCookie database, string intendedName,
        bool isAutoSave)
    {
        
    }

    public void DatabaseToBeDestroyed(CadEnvironment cadEnvironment, CadDatabaseCookie database)
    {
    }

    public void DatabaseConstructed(CadEnvironment cadEnvironment, CadDatabaseCookie database)
    {
        
    }

    public void SaveComplete(CadEnvironment cadEnvironment, CadDatabaseCookie database, string actualName,
        bool isAutoSave)
    {
        Guard.ThrowIf.Argument.IsNull(database);

        // isAutoSave is not checked, so autosaves are recorded and trigger title updates as well.
        _savedDocumentIds.Add(database.Id);
    }

    public void BeginQuit(CadEnvironment cadEnvironment)
    {
        
    }

    public void InitialDwgFileOpenComplete(CadEnvironment cadEnvironment, CadDatabaseCookie database)
    {
        
    }

    public void BeginDeepClone(CadEnvironment cadEnvironment, CadDatabaseCookie databaseTo, DbIdMappingCookie idMapping)
    {
        
    }

    public void AbortDeepClone(CadEnvironment cadEnvironment, DbIdMappingCookie idMapping)
    {
        
    }

    public void EndDeepClone(CadEnvironment cadEnvironment, DbIdMappingCookie idMapping)
    {
        
    }
}
