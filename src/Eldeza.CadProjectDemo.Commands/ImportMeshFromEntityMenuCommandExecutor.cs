/*
 * Handles the extract-mesh context-menu action on a Project Explorer view item. Inside the CAD
 * context, it asks the user to pick top-level entities and splits off parametric graphics. It then
 * facets the returned id set into meshes, asking whether to merge them when there is more than
 * one. Finally it sends one AddTransformedMeshesCommand for the view's model and activates, opens
 * or creates the view's DWG.
 */
using Eldeza.CadCommands.Attributes;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Services;
using Eldeza.CadProjectDemo.Commands.ImportGraphic;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.Container;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Import.Commands;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Mesh;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Collections.Generic;
using InputManager = Eldeza.CadPlatform.Services.InputManager;

namespace Eldeza.CadProjectDemo.Commands;

[ContextMenuCommand(typeof(ImportMeshFromEntityMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class ImportMeshFromEntityMenuCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ViewItem>
{
    private readonly IConcurrentOpenDwgExecutor _openDwgExecutor;
    private readonly IConcurrentDwgExtractor _dwgExtractor;
    private readonly IConcurrentCadContextExecutor _contextExecutor;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IFactory<IFaceterSettings> _faceterSettingsFactory;
    private readonly ILifetime _lifetime;

    public ImportMeshFromEntityMenuCommandExecutor(IConcurrentOpenDwgExecutor openDwgExecutor,
        IConcurrentDwgExtractor dwgExtractor,
        IConcurrentCadContextExecutor contextExecutor,
        IConcurrentRepositoryCommandsClient commandsClient,
        IFactory<IFaceterSettings> faceterSettingsFactory,
        ILifetime lifetime)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(openDwgExecutor);
        Guard.ThrowIf.Argument.IsNull(dwgExtractor);
        Guard.ThrowIf.Argument.IsNull(contextExecutor);
        Guard.ThrowIf.Argument.IsNull(faceterSettingsFactory);
        Guard.ThrowIf.Argument.IsNull(lifetime);

        _openDwgExecutor = openDwgExecutor;
        _dwgExtractor = dwgExtractor;
        _contextExecutor = contextExecutor;
        _commandsClient = commandsClient;
        _faceterSettingsFactory = faceterSettingsFactory;
        _lifetime = lifetime;
    }

    /// <summary>
    /// The action is offered only for DWG-backed space views that do not show a projection and
    /// whose category is neither non-model nor Constructions.
    /// </summary>
    protected override Boolean CanExecute(ViewItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        return item.ViewData is ISpaceDwgViewData viewDwgInfo &&
               !viewDwgInfo.ShowProjection &&
               !item.Category.IsNonModel() &&
               !item.Category.Equals(BuiltInCategories.Constructions);
    }

    protected override Task ExecuteAsync(ViewItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Repeats the view-data type test from CanExecute, so an item that no longer has DWG view
        // data does nothing.
        if (item.ViewData is not ISpaceDwgViewData spaceDwgViewData) {
            return Task.CompletedTask;
        }

        var viewId = item.Id;
        var viewDwgDocumentDescriptor = new ViewDwgDocumentDescriptor(viewId,
                spaceDwgViewData.DwgFileName, spaceDwgViewData.ShowProjection);

        // All CAD work runs inside the callback given to Send; the method returns a completed task
        // whatever that work does.
        _contextExecutor.Send(e => {
            var activeDoc = e.DocManager.ActiveDocument();
            // With no active document there is nothing to select from, so no command is sent and
            // no DWG is opened.
            if (activeDoc is null) {
                return;
            }

            SelectedObjectIdsCollection selectedIds = default;
            var selectionResult = activeDoc.SelectionSetManager.SelectManyTopLevelEntities(
                Strings.SelectEntities, false, out selectedIds);

            // If the user cancels or the selection fails, the method stops before any repository
            // command is sent.
            if (selectionResult == false) {
                return;
            }

            // ExtractParametricGraphics returns a set of ids through the out parameter. That set
            // is what ExtractStaticGraphics facets into meshes.
            var parametricModels = ParametricGraphicImporter.ExtractParametricGraphics(
                e.Mc3DPartsManipulator, selectedIds.ToList(), out var parametricIds);

            var staticGraphic = ExtractStaticGraphics(e.InputManager, e.OpenCadObjectService, e.EntityToMeshConverter, parametricIds);

            // Both result groups go to the model of the clicked view in one command.
            var command = new AddTransformedMeshesCommand(viewId.DataObjectId.ModelId,
                staticGraphic, parametricModels);

            _commandsClient.SendCommand(command);
            // The command is sent first, and only then is the view's DWG activated, opened or
            // created from its descriptor.
            _openDwgExecutor.ActivateOrOpenOrCreateDwg(e.DocManager, viewDwgDocumentDescriptor);
        });

        return Task.CompletedTask;
    }

    /// <summary>
    /// Turns the given entity ids into mesh entities that share vertices and have been translated.
    /// It returns an empty view when the id set is empty.
    /// </summary>
    private TransformedGraphicView ExtractStaticGraphics(
        InputManager inputManager,
        OpenCadObjectService openService,
        EntityToMeshConverter entityToMeshConverter,
        IReadOnlySet<ObjectId> ids)
    {
        if (!ids.Any()) {
            return TransformedGraphicView.Empty;
        }

        // The faceter settings belong to a short-lived lifetime that is disposed when this method
        // returns.
        using var tempLifetime = _lifetime.CreateLifetime();
        var faceterSettings = _faceterSettingsFactory.Create(tempLifetime);

        var acadMeshes = new List<Prisarix.CadInterop.Objects.Primitives.Mesh>();
        foreach (var id in ids) {
            // Ids that cannot be opened for read are skipped without an error.
            if (!openService.TryOpen<ICadDbEntity>(id, OpenMode.ForRead, out var entity)) {
                continue;
            }

            // The cookie is disposed at the end of each loop pass, after the entity has been
            // faceted.
            using var cookie = entity.ToCookie();

            acadMeshes.AddRange(_dwgExtractor.Extract(entityToMeshConverter, entity, faceterSettings));
        }

        var transformedShellEntities = acadMeshes.Select(m => MeshConverter.Convert(m)).ToList();

        // The merge prompt appears only when two or more meshes were produced; with zero or one
        // mesh, merging stays false.
        var mergeMeshes = false;
        if (transformedShellEntities.Count > 1) {
            var result = inputManager.TryGetKeyWord(Strings.MergeMeshes, Strings.YesNo,
                TextInputOptions.Default |
                TextInputOptions.UseDefaultValueOnInvalidInput,
                out var mergeMeshesStr);

            // An empty reply counts as Yes, so pressing Enter merges the meshes.
            if (result == KeyWordStatus.StringEmpty) {
                mergeMeshesStr = Strings.Yes;
            }

            // Any reply other than Yes, in any letter case, leaves the meshes separate.
            mergeMeshes = mergeMeshesStr.Equals(Strings.Yes, StringComparison.OrdinalIgnoreCase);
        }

        // The translateMeshes argument is always true on this path.
        return ImportedGraphicViewTransformer.TransformAndShareVertices(
            new TransformedGraphicView(transformedShellEntities), mergeMeshes, true);
    }
}
