/*
 * Adds a project-explorer context-menu command that builds a projection for a model view drawn in
 * a space DWG that does not yet show one. Inside the CAD context it first reads projection
 * parameters (a transformation matrix and zoom extents) from the view's drawing. It then sends a
 * build command to the repository with that matrix, or with the identity matrix when none was
 * read. Repository errors are printed to the command line. On success it activates, opens or
 * creates the resulting drawing and zooms it to the extents read in the first step, which the two
 * CAD-context calls share through a captured local.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Services;
using Eldeza.CadViewDocuments;
using Eldeza.CommonValueObjects;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductSelectionSet;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadProjectDemo.Commands;

[ContextMenuCommand(typeof(BuildProjectionContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class BuildProjectionContextMenuCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ViewItem>
{
    private readonly IConcurrentCadContextExecutor _cadContextExecutor;
    private readonly IConcurrentProjectViewDwgOpener _projectViewDwgOpener;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentOpenDwgExecutor _openDwgExecutor;
    private readonly IConcurrentBuildProjectionParametersProvider _projectionParametersProvider;

    public BuildProjectionContextMenuCommandExecutor(
        IConcurrentCadContextExecutor cadContextExecutor,
        IConcurrentProjectViewDwgOpener projectViewDwgOpener,
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentOpenDwgExecutor openDwgExecutor,
        IConcurrentBuildProjectionParametersProvider projectionParametersProvider)
    {
        Guard.ThrowIf.Argument.IsNull(projectionParametersProvider);
        Guard.ThrowIf.Argument.IsNull(openDwgExecutor);
        Guard.ThrowIf.Argument.IsNull(projectViewDwgOpener);
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(cadContextExecutor);

        _cadContextExecutor = cadContextExecutor;
        _projectViewDwgOpener = projectViewDwgOpener;
        _commandsClient = commandsClient;
        _openDwgExecutor = openDwgExecutor;
        _projectionParametersProvider = projectionParametersProvider;
    }

    /// <summary>
    /// Offered only for items whose ViewData is a space DWG view not already showing its
    /// projection, in a model category other than Constructions.
    /// </summary>
    protected override bool CanExecute(ViewItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        return item.ViewData is ISpaceDwgViewData dwgViewData &&
               !dwgViewData.ShowProjection &&
               !item.Category.IsNonModel() &&
               !item.Category.Equals(BuiltInCategories.Constructions);
    }

    protected override async Task ExecuteAsync(ViewItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // The pattern match also yields dwgViewData; items with any other view data do nothing.
        if (item.ViewData is not ISpaceDwgViewData dwgViewData)
        {
            return;
        }

        // Assigned inside the lambda below and read after that call returns; it stays null when
        // reading fails, which later skips the zoom step.
        BuildProjectionParameters? projectionParameters = null;
        _cadContextExecutor.Execute(
            env =>
            {
                if (!this.TryGetProjectionParameters(
                        env.OpenCadObjectService,
                        env.DocManager,
                        item.Id,
                        dwgViewData.DwgFileName,
                        out projectionParameters))
                {
                    // A failure only prints a message; the command still runs, using the identity
                    // matrix.
                    env.InputManager.Print(Resources.Strings.UnableToGetProjectionParameters);
                }
            },
            CancellationToken.None);

        // For example, when no parameters were read, the repository receives the identity matrix,
        // so the projection is built untransformed.
        var command = new BuildProjectionCommand(item.Id, projectionParameters?.TransformationMatrix ?? new ProjectionTransformationMatrix(Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct.Identity));
        var output = await _commandsClient.ExecuteCommandAsync(command).ConfigureAwait(false);
        // With no output from the repository, the command ends silently.
        if (!output.TryGetOutput(out var result))
        {
            return;
        }

        // Each error returned by the repository is printed on its own line inside the CAD context,
        // and nothing is opened.
        if (!result.TryGetData(out var data, out var errors))
        {
            _cadContextExecutor.Execute(
                env =>
                {
                    foreach (var error in errors)
                    {
                        env.InputManager.Print(error);
                    }
                },
                CancellationToken.None);

            return;
        }

        _cadContextExecutor.Execute(
            env =>
            {
                // The repository result gives the view id and DWG file name of the drawing to
                // show; if it can't be activated, opened or created, nothing more happens.
                if (!_openDwgExecutor.TryActivateOrOpenOrCreateDwg(
                        env.DocManager,
                        new ViewDwgDocumentDescriptor(data.ViewId, data.DwgFileName, true),
                        out var document))
                {
                    return;
                }

                // Without parameters, the drawing is left as it was opened, with no zoom.
                if (projectionParameters is null)
                {
                    return;
                }

                // The document stays locked while the zoom runs.
                using (document.LockIt())
                {
                    env.DocManager.ZoomTo(document, projectionParameters.ZoomExtents, 1);
                }
            },
            CancellationToken.None);
    }

    /// <summary>
    /// Prefers a document already active or open for the view, locked while it is read; otherwise
    /// it opens the drawing's database from the view id and file name. Returns false when neither
    /// source is available or the provider can't read parameters from it.
    /// </summary>
    private bool TryGetProjectionParameters(
        Prisarix.CadInterop.Services.OpenCadObjectService openCadObjectService,
        Prisarix.CadInterop.Services.DocManager docManager,
        ViewId viewId,
        string dwgFileName,
        [MaybeNullWhen(false)] out BuildProjectionParameters projectionParameters)
    {
        projectionParameters = null;

        if (_openDwgExecutor.TryGetActiveOrOpenedDocument(
                docManager,
                new ViewDwgDocumentDescriptor(viewId, dwgFileName, false),
                out var document))
        {
            using (document.LockIt())
            {
                return _projectionParametersProvider.TryGetParametersFromDatabase(openCadObjectService, document.Database, out projectionParameters);
            }
        }

        if (!_projectViewDwgOpener.TryOpenDatabase(
                docManager,
                viewId,
                dwgFileName,
                out var database))
        {
            return false;
        }

        // The using declaration disposes the opened database when the method returns, after the
        // parameters are read; the braces only form a block.
        using var _ = database;
        {
            return _projectionParametersProvider.TryGetParametersFromDatabase(openCadObjectService, database.Get(), out projectionParameters);
        }
    }
}
