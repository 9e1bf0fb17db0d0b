/*
 * Opens a view's DWG file from the project's per-model folder as a temporary database, if it can
 * be read.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Services;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProjectViewDwgOpener : IConcurrentProjectViewDwgOpener
{
    private readonly IConcurrentProjectDwgFilePathCreator _projectDwgFilePathCreator;

    public ConcurrentProjectViewDwgOpener(IConcurrentProjectDwgFilePathCreator projectDwgFilePathCreator)
    {
        Guard.ThrowIf.Argument.IsNull(projectDwgFilePathCreator);
        _projectDwgFilePathCreator = projectDwgFilePathCreator;
    }

    /// <summary>
    /// The path comes from the path creator, which also creates the model folder as a side effect.
    /// </summary>
    public bool TryOpenDatabase(DocManager docManager, ViewId viewId, string dwgFileName,
        [MaybeNullWhen(false)] out TemporaryDatabase temporaryDatabase)
    {
        Guard.ThrowIf.Argument.IsNull(dwgFileName);

        var filePath = _projectDwgFilePathCreator.GetDwgDocumentFilePath(viewId, dwgFileName);

        if (docManager.TryReadDatabase(filePath, out temporaryDatabase))
            return true;

        // Resets the out value explicitly, so callers get null on failure whatever TryReadDatabase
        // wrote into it.
        temporaryDatabase = null;
        return false;
    }
}
