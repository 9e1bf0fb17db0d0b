/*
 * Lets the user pick a connection point, draw its new geometry and send the change to the
 * repository. The constructor gives the base class the circle-by-3-points keyword and maps four
 * drawing-type keywords to the methods that read each shape's parameters. InvokeAsync first
 * prompts for a top-level instance entity with a single drawable connection-point family, then
 * gathers the new parameters through TryGetJigEntityParameters. If either step fails, the command
 * ends with nothing sent. The change is sent without waiting for a result.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.Editor.Basic.Events.ConnectionPoint;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadProjectDemo.Commands;

[ProjectDocumentCadCommand(
    "ELDEZA_COMMON",
    "ELDEZA_CHANGE_CONNECTION_POINT_GEOMETRY",
    descriptionProviderType: typeof(ChangeConnectionPointGeometryCommandDescriptionProvider),
    ModalCadCommandType.ModellessContextMenu)]

public sealed class ChangeConnectionPointGeometryCadCommand : ConnectionPointCommandBase
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    public ChangeConnectionPointGeometryCadCommand(
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentTemporaryViewRepresentationMediatorFactory viewRepresentationMediatorFactory,
        IConcurrentModelProjectDocumentCommandExecutionValidator validator)

        : base(viewRepresentationMediatorFactory, ConnectionPointsDrawingTypes.CircleBy3PointsKeyword, validator)
    {
        Guard.ThrowIf.Argument.IsNull(validator);
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(viewRepresentationMediatorFactory);
        _commandsClient = commandsClient;

        // Each keyword selects a reader for one shape: rectangle by three points, circle by three
        // points, or ellipse by center and half axis or by axis and half axis.
        this.GetParametersActions = new Dictionary<PromptKeyword, GetParametersDelegate>
        {
            { ConnectionPointsDrawingTypes.RectangularKeyword, this.TryGetRectangleByThreePoint },
            { ConnectionPointsDrawingTypes.CircleBy3PointsKeyword, this.TryGetCircleByThreePoint },
            { ConnectionPointsDrawingTypes.EllipseByHalfAxisKeyword, this.TryGetEllipseByCenterAndHalfAxis },
            { ConnectionPointsDrawingTypes.EllipseByAxisAndHalfAxisKeyword, this.TryGetEllipseByAxisAndHalfAxis }
        };
    }

    protected override IReadOnlyDictionary<PromptKeyword, GetParametersDelegate> GetParametersActions { get; }

    public override CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(parameters);

        // Ends the command when the user doesn't select a matching connection point.
        if (!parameters.Document.TrySelectTopLevelInstanceEntityWithInnerSingleDrawableFamily<ISpaceConnectionPoint>(
                provider.CadEnvironment.OpenCadObjectService,
                Resources.Strings.SelectConnectionPoint,
                out var connectionPointData))
        {
            return CadTask.CompletedTask;
        }

        if (!this.TryGetJigEntityParameters(provider.CadEnvironment, parameters, out var newParameters))
        {
            return CadTask.CompletedTask;
        }

        // The instance id comes from the selected entity; the matrix, profile, width and height
        // come from the drawn geometry.
        var newGeometryCommand = new ChangeConnectionPointGeometryCommand(
            parameters.ProductId,
            new ProductInstanceId(connectionPointData.Id),
            newParameters.Matrix,
            newParameters.Profile,
            newParameters.Width,
            newParameters.Height);

        // Sent without awaiting, so this command reports no repository errors.
        _commandsClient.SendCommand(newGeometryCommand);
        return CadTask.CompletedTask;
    }
}
