/*
 * Imports connection points into a product from the parametric graphic of one selected product
 * instance. Once the execution validator allows the command, InvokeAsync resolves the selected
 * instance and asks the repository for the connection point sketches of its parametric graphic.
 * The point product provider then maps each sketch name to a connection point product id, and one
 * import command is sent with that map. Any step that finds nothing usable ends the command
 * without importing.
 */
using Eldeza.CadCommands.Utils;
using Eldeza.CadConnectionPoints.Commands;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Client;
using Eldeza.CadViewDocuments;
using Eldeza.Import.Commands;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Extensions;

namespace Eldeza.CadProjectDemo.Commands;

[ProjectDocumentCadCommand(
    "ELDEZA_COMMON",
    "ELDEZA_IMPORT_CONNECTION_POINTS_FROM_PARAMETRIC_GRAPHIC",
    typeof(ImportConnectionPointsFromParametricGraphicCommandDescriptionProvider),
    ModalCadCommandType.GlobalRecursive
)]
internal sealed class ImportConnectionPointsFromParametricGraphicCadCommand : IProjectDocumentCommand
{
    private readonly IConnectionPointProductProvider _pointProductProvider;

    private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;

    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    public ImportConnectionPointsFromParametricGraphicCadCommand(
        IConcurrentRepositoryCommandsClient commandsClient,
        IConnectionPointProductProvider pointProductProvider,
        IConcurrentModelProjectDocumentCommandExecutionValidator validator)
    {
        Guard.ThrowIf.Argument.IsNull(validator);
        Guard.ThrowIf.Argument.IsNull(pointProductProvider);
        Guard.ThrowIf.Argument.IsNull(commandsClient);

        _commandsClient = commandsClient;
        _pointProductProvider = pointProductProvider;
        _validator = validator;
    }

    public bool CanExecute(
        ProjectDocumentCommandCanExecuteParameters canExecuteParameters,
        out string errorString) =>
        _validator.CanExecute(canExecuteParameters, out errorString);

    public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(parameters);

        // Stops unless the selection is exactly one product instance that carries a parametric
        // graphic.
        if (!TryGetParametricGraphicProductInstanceId(provider.CadEnvironment, parameters, out var parametricGraphicProductInstance))
        {
            return;
        }

        // Both repository calls are followed by ContinueOnCadThread so that the code after each
        // await continues on the CAD thread.
        var getSketchesAsyncTask =
            _commandsClient.ExecuteCommandAsync(new GetConnectionPointSketchesFromParametricGraphicCommand(parametricGraphicProductInstance))
                .ContinueOnCadThread();

        var sketchesResult = await getSketchesAsyncTask;

        // When the fallible command output cannot be obtained, the method returns without
        // importing.
        if (!sketchesResult.TryGetFallibleCommandOutput(provider.CadEnvironment.InputManager, out var sketches))
        {
            return;
        }

        var productIdBySketchName =
            await _pointProductProvider.GetConnectionPointProductIdsForSketchesAsync(provider, parameters.ProductId, sketches);

        // An empty sketch-to-product map means there is nothing to import, so the final command is
        // not sent.
        if (productIdBySketchName.IsEmpty())
        {
            return;
        }

        await _commandsClient.ExecuteCommandAsync(
                new ImportConnectionPointsFromParametricGraphicCommand(parameters.ProductId, productIdBySketchName, parametricGraphicProductInstance))
                .ContinueOnCadThread();
    }

    /// <summary>
    /// Checks run in order: the selection count, then the view representation type, then the nested
    /// parametric graphic.
    /// </summary>
    private static bool TryGetParametricGraphicProductInstanceId(
        CadEnvironment environment,
        ProjectDocumentCommandParameters parameters,
        out ProductInstanceId parametricGraphicProductInstance)
    {
        // The out value is set to Empty first so that every false return leaves it defined.
        parametricGraphicProductInstance = ProductInstanceId.Empty;
        SelectionSet selectionSet = default;
        parameters.Document.SelectionSetManager.GetSelectionSet(ref selectionSet);

        // Exactly one item must be selected, and that item must carry no subentity paths.
        if (selectionSet.Items.Count != 1 || !selectionSet.Items[0].SubentityPaths.IsEmpty)
        {
            return false;
        }

        // The single selected id must resolve to a product instance view representation.
        if (!ViewRepresentationProvider.TryGetViewRepresentation<ProductInstanceViewRepresentation>(environment.OpenCadObjectService, selectionSet.Ids.First(),
                out var representation))
        {
            return false;
        }

        if (!representation.HasNestedViewRepresentation<ParametricGraphicViewRepresentation>())
        {
            return false;
        }

        // The id is taken from the representation that passed the checks, not directly from the
        // selection set.
        parametricGraphicProductInstance = representation.Id.GetProductInstanceId();
        return true;
    }
}
