/*
 * Listens to editor command events. When a command named exactly "Plot" starts, it finds the view
 * of the active drawing and asks the plot projection controller to start building a projection for
 * it. The view is found by matching the active document's database id against the document
 * container, and a drawing that is not in the container starts nothing. Ending, cancelling or
 * failing that command all call the same EndProjectionPlot, so a started build is closed however
 * the plot finishes. The remaining reactor callbacks do nothing.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.EditorReactors;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewEntities.Projection;
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewDocuments.Projection;

[CadReactor]
internal sealed class PlotProjectionCommandReactor : IEditorReactor<IProjectLifetimeTag>
{
    private readonly IConcurrentDwgViewDocumentContainer _documentContainer;
    private readonly IConcurrentPlotProjectionController _plotProjectionController;

    /// <summary>
    /// IsPlotCommand compares against this with C# string equality, which is ordinal and
    /// case-sensitive, so "PLOT" or "plot" does not match.
    /// </summary>
    private const string PlotCommand = "Plot";

    public PlotProjectionCommandReactor(
        IConcurrentDwgViewDocumentContainer documentContainer,
        IConcurrentPlotProjectionController plotProjectionController)
    {
        Guard.ThrowIf.Argument.IsNull(documentContainer);
        Guard.ThrowIf.Argument.IsNull(plotProjectionController);

        _documentContainer = documentContainer;
        _plotProjectionController = plotProjectionController;
    }

    public void CommandWillStart(CadEnvironment cadEnvironment, string interName)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        Guard.ThrowIf.Argument.IsNull(interName);
        // A build starts only when the command is the plot command and the active drawing is
        // registered in the container. Otherwise the call has no effect.
        if (TryGetViewIdIfPlotCommand(cadEnvironment, interName, out ViewId viewId))
        {
            _plotProjectionController.StartProjectionBuild(viewId);
        }
    }

    public void CommandEnded(CadEnvironment cadEnvironment, string interName)
    {
        Guard.ThrowIf.Argument.IsNull(interName);
        // This checks only the command name, not the document. So EndProjectionPlot runs for every
        // plot command that ends, including one whose drawing was not found and for which no build
        // was started.
        if (IsPlotCommand(interName))
        {
            _plotProjectionController.EndProjectionPlot();
        }
    }

    public void CommandCanceled(CadEnvironment cadEnvironment, string interName)
    {
        Guard.ThrowIf.Argument.IsNull(interName);
        // Handled the same way as CommandEnded, so a cancelled plot also ends the projection plot.
        if (IsPlotCommand(interName))
        {
            _plotProjectionController.EndProjectionPlot();
        }
    }

    public void CommandFailed(CadEnvironment cadEnvironment, string interName)
    {
        Guard.ThrowIf.Argument.IsNull(interName);
        // Handled the same way as CommandEnded, so a plot that fails is also ended.
        if (IsPlotCommand(interName))
        {
            _plotProjectionController.EndProjectionPlot();
        }
    }

    internal bool TryGetViewIdIfPlotCommand(
        CadEnvironment cadEnvironment,
        string commandName,
        out ViewId viewId)
    {
        Guard.ThrowIf.Argument.IsNull(commandName);
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        // The name check runs first and short-circuits, so for any non-plot command DocManager and
        // the container are never queried.
        if (IsPlotCommand(commandName) && TryGetPlotViewId(cadEnvironment, out viewId))
        {
            return true;
        }

        // This assignment is needed when IsPlotCommand returns false, because TryGetPlotViewId is
        // then skipped and viewId would otherwise be unassigned. As a result, viewId is always
        // ViewId.Empty whenever the method returns false.
        viewId = ViewId.Empty;
        return false;
    }

    private static bool IsPlotCommand(string commandName)
    {
        return commandName == PlotCommand;
    }

    private bool TryGetPlotViewId(CadEnvironment cadEnvironment, out ViewId viewId)
    {
        DocManager docManager = cadEnvironment.DocManager;
        CadDocumentCookie document = docManager.ActiveDocument();
        // A plot with no active document is treated as a broken precondition and throws, rather
        // than returning false like an unregistered drawing does.
        Guard.ThrowIf.Precondition.Failed(document is not null, "ActiveDocument must not be null during plot");
        CadDatabaseId databaseId = document.Database.Id;
        IConcurrentReadOnlyDwgViewDocumentContainer documentContainer = _documentContainer;
        // Drawings are looked up by the id of their database. A document that is missing from the
        // container yields ViewId.Empty and false.
        if (!documentContainer.TryGetDocument(databaseId, out DwgViewDocumentReference documentReference))
        {
            viewId = ViewId.Empty;
            return false;
        }

        viewId = documentReference.ViewId;
        return true;
    }

    #region Unused API

    /// <summary>
    /// The members from here to the end of the class are required by IEditorReactor but do nothing
    /// here. This reactor acts only on command start, end, cancel and failure.
    /// </summary>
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

    public void DatabaseToBeDestroyed(CadEnvironment cadEnvironment, CadDatabaseCookie database)
    {
    }

    public void DatabaseConstructed(CadEnvironment cadEnvironment, CadDatabaseCookie database)
    {
    }

    public void SaveComplete(
        CadEnvironment cadEnvironment,
        CadDatabaseCookie database,
        string actualName,
        bool isAutoSave)
    {
    }

    public void BeginQuit(CadEnvironment cadEnvironment)
    {
    }

    public void InitialDwgFileOpenComplete(CadEnvironment cadEnvironment, CadDatabaseCookie database)
    {
    }

    public void BeginDeepClone(
        CadEnvironment cadEnvironment,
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
