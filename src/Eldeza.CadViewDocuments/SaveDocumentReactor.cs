/*
 * Reattaches a document's view when a save is made under a different file name. BeginSave records
 * the intended name, keyed by database id, when a non-autosave targets a name that differs,
 * ignoring case, from the document's current file name. SaveComplete looks the database up again
 * by id, removes the recorded entry and passes that recorded name to the attacher. The pairing
 * relies on both callbacks seeing the same database id. Autosaves are skipped in both callbacks,
 * so they never record or consume an entry.
 */
namespace Eldeza.CadViewDocuments;

using System;
using System.Collections.Generic;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.EditorReactors;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common;

/// <summary>
/// Reactor for proper document saving. This handles the situations when user wants to rename the document
/// after the changes were applied. If we do not handle this case, document attach will break.
/// </summary>
[CadReactor]
public sealed class SaveDocumentReactor : IEditorReactor<IProjectLifetimeTag>
{
    private readonly IConcurrentDwgDocumentAttacher _openDwgExecutor;
    /// <summary>
    /// Entries are added in BeginSave and removed in SaveComplete. A second BeginSave for the same
    /// id overwrites the earlier name.
    /// </summary>
    private readonly Dictionary<CadDatabaseId, string> _documentsToSave = [];

    public SaveDocumentReactor(IConcurrentDwgDocumentAttacher openDwgExecutor)
    {
        Guard.ThrowIf.Argument.IsNull(openDwgExecutor);

        _openDwgExecutor = openDwgExecutor;
    }

    public void BeginSave(
        CadEnvironment cadEnvironment,
        CadDatabaseCookie database,
        string? intendedName,
        bool isAutoSave)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(database);

        if (isAutoSave)
        {
            return;
        }

        var docManager = cadEnvironment.DocManager;
        var cadDatabase = docManager.Document(database);

        // Saving a database with no document, or with no intended name, is not treated as a
        // rename.
        if (cadDatabase is null || intendedName is null)
        {
            return;
        }

        // A name that differs only in letter case counts as the same file, so nothing is recorded.
        if (cadDatabase.FileName.Equals(intendedName, StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        // IF intendedName != FullFileName — means that user wants to rename the open doc —
        // we need to remember the name the db is saved under
        _documentsToSave[((CadDatabaseReadonlyCookie)database).Id] = intendedName;
    }

    public void SaveComplete(
        CadEnvironment cadEnvironment,
        CadDatabaseCookie database,
        string actualName,
        bool isAutoSave)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(database);

        if (isAutoSave)
        {
            return;
        }

        // The id is taken from the incoming cookie before that cookie is replaced below.
        var cadDatabaseId = ((CadDatabaseReadonlyCookie)database).Id;

        // update db instance that was changed during the save
        if (!cadEnvironment.CadDatabaseProvider.TryProvide(cadDatabaseId, out database))
        {
            return;
        }

        var cadDatabase = cadEnvironment.DocManager.Document(database);

        if (cadDatabase is null)
        {
            return;
        }

        // IF renamed SAVE
        if (_documentsToSave.Remove(cadDatabaseId, out var oldName))
        {
            // detach/attach document
            _openDwgExecutor.ReattachToViewForRenamedDocument(cadEnvironment, cadDatabase, oldName);
        }
    }

    #region currently not used

    /// <summary>
    /// All remaining callbacks have empty bodies, so this reactor acts only on save events.
    /// </summary>
    public void CommandWillStart(CadEnvironment cadEnvironment, string interName)
    {
    }

    public void CommandEnded(CadEnvironment cadEnvironment, string interName)
    {
    }

    public void CommandCanceled(CadEnvironment cadEnvironment, string interName)
    {
    }

    public void CommandFailed(CadEnvironment cadEnvironment, string interName)
    {
    }

    public void EndDwgOpen(CadEnvironment cadEnvironment, string filename, CadDatabaseCookie database)
    {
    }

    public void DatabaseToBeDestroyed(CadEnvironment cadEnvironment, CadDatabaseCookie database)
    {
    }

    public void DatabaseConstructed(CadEnvironment cadEnvironment, CadDatabaseCookie database)
    {
    }

    public void BeginQuit(CadEnvironment cadEnvironment)
    {
    }

    public void InitialDwgFileOpenComplete(CadEnvironment cadEnvironment, CadDatabaseCookie database)
    {
    }

    public void BeginDeepClone(
        CadEnvironment environment,
        CadDatabaseCookie databaseTo,
        DbIdMappingCookie idMapping)
    {
    }

    public void AbortDeepClone(CadEnvironment cadEnvironment, DbIdMappingCookie idMapping)
    {
    }

    public void EndDeepClone(CadEnvironment cadEnvironment, DbIdMappingCookie idMapping)
    {
    }

    #endregion
}
