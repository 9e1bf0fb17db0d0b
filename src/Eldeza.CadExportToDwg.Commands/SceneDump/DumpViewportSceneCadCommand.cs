/*
 * Exports the geometry of a view, as seen through the active viewport, using injected services
 * that are null-checked and stored once in readonly fields. InvokeAsync checks that the view shows
 * projection and gets culling parameters at the view's DWG scale. It then builds the scene for the
 * view id and passes it to the file writer, along with the viewport corners converted to meters.
 * Each outcome is reported to the user as a notification, not through return values. All work runs
 * synchronously, so the task that is returned has already completed.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadExportToDwg.Commands.CommandDescriptions;
using Eldeza.CadExportToDwg.Commands.Resources;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadViewDocuments.Projection;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.Notification;
using Prisarix.CadInterop.Commands;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.CadExportToDwg.Commands.SceneDump;

/// <summary>
/// The group string, command name, description provider type and modal command type are given to
/// the registration attribute as written here.
/// </summary>
[ProjectDocumentCadCommand(
    "ELDEZA_COMMON",
    "ELDEZA_DUMP_VIEWPORT_SCENE_TO_ZIP",
    typeof(DumpViewportSceneCommandDescriptionProvider),
    ModalCadCommandType.Typical)]
internal sealed class DumpViewportSceneCadCommand : IProjectDocumentCommand
{
    private readonly IConcurrentActiveViewportCullingParametersProvider _cullingParametersProvider;

    private readonly IConcurrentViewportSceneProvider _viewportSceneProvider;

    private readonly IConcurrentDumpViewportSceneFileWriter _sceneFileWriter;

    private readonly IConcurrentEventPublisher _eventPublisher;

    /// <summary>
    /// The arguments are checked in parameter order before any field is assigned, so the first null
    /// argument throws and no fields are set.
    /// </summary>
    public DumpViewportSceneCadCommand(IConcurrentActiveViewportCullingParametersProvider cullingParametersProvider,
                                       IConcurrentViewportSceneProvider viewportSceneProvider,
                                       IConcurrentDumpViewportSceneFileWriter sceneFileWriter,
                                       IConcurrentEventPublisher eventPublisher)
    {
        ThrowIf.Argument.IsNull(cullingParametersProvider, nameof(cullingParametersProvider));
        ThrowIf.Argument.IsNull(viewportSceneProvider, nameof(viewportSceneProvider));
        ThrowIf.Argument.IsNull(sceneFileWriter, nameof(sceneFileWriter));
        ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));

        _cullingParametersProvider = cullingParametersProvider;
        _viewportSceneProvider = viewportSceneProvider;
        _sceneFileWriter = sceneFileWriter;
        _eventPublisher = eventPublisher;
    }

    /// <summary>
    /// This always allows execution and leaves the error string empty; rejected views are reported
    /// later from InvokeAsync as notifications.
    /// </summary>
    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
    {
        errorString = string.Empty;
        return true;
    }

    /// <summary>
    /// Every path that returns gives back CadTask.CompletedTask after the work has finished.
    /// Exceptions other than the file errors caught below are thrown directly from this call, not
    /// wrapped in a faulted task.
    /// </summary>
    public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        ThrowIf.Argument.IsNull(provider, nameof(provider));
        ThrowIf.Argument.IsNull(parameters, nameof(parameters));

        // Only views with projection shown are accepted; each failed check publishes one error
        // notification and returns a completed task without writing anything.
        if (!parameters.DwgViewDataEntry.GetShowProjection())
        {
            _eventPublisher.PublishNotification(Strings.DumpViewportSceneNot2DView, NotificationLevel.Error);
            return CadTask.CompletedTask;
        }

        // The culling lookup uses this scale together with the document database and the
        // environment's object service, and cullingParameters is read only when the status is
        // Success.
        var dwgScale = parameters.DwgViewDataEntry.GetDwgScaleOrDefault();

        var status = _cullingParametersProvider.TryGetCullingParameters(
            provider.CadEnvironment.OpenCadObjectService,
            parameters.Document.Database,
            dwgScale,
            out var cullingParameters);

        if (status != ActiveViewportCullingStatus.Success)
        {
            // Any non-Success status other than NotTopView is reported as a missing active
            // viewport camera.
            var message = status == ActiveViewportCullingStatus.NotTopView
                ? Strings.DumpViewportSceneNotTopView
                : Strings.DumpViewportSceneNoActiveViewportCamera;

            _eventPublisher.PublishNotification(message, NotificationLevel.Error);
            return CadTask.CompletedTask;
        }

        // Not cancellable: the build runs to completion with CancellationToken.None.
        var buildResult = _viewportSceneProvider.BuildViewportScene(
            parameters.ViewId,
            cullingParameters,
            CancellationToken.None);

        // An empty scene is rejected here, before the save dialog opens, so the user is never
        // asked for a path with nothing to write.
        if (buildResult.Scene.Meshes.Count == 0)
        {
            _eventPublisher.PublishNotification(Strings.DumpViewportSceneNoGeometry, NotificationLevel.Error);
            return CadTask.CompletedTask;
        }

        // Only the write is guarded, so exceptions from building the scene are not caught here.
        // The caught exception's message is included in the notification text.
        bool written;
        try
        {
            written = _sceneFileWriter.Write(buildResult.Scene, ToSceneViewport(cullingParameters));
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            _eventPublisher.PublishNotification(Strings.DumpViewportSceneWriteFailed(e.Message), NotificationLevel.Error);
            return CadTask.CompletedTask;
        }

        // False means the user cancelled the dialog, which is not reported.
        if (written)
        {
            // The first count is the number of meshes in the written scene and the second is the
            // build's CollectedMeshCount, passed to the message in that order.
            _eventPublisher.PublishNotification(
                Strings.DumpViewportSceneDumped(buildResult.Scene.Meshes.Count, buildResult.CollectedMeshCount),
                NotificationLevel.Information);
        }

        return CadTask.CompletedTask;
    }

    /// <summary>
    /// Converts the device-coordinate corners to meters and narrows to float, so values lose
    /// precision beyond about seven significant digits.
    /// </summary>
    private static Prisarix.Common.ValueObjects.Geometry.Projection.SceneViewport ToSceneViewport(
        in ViewportCullingParameters cullingParameters)
    {
        // The constructor takes its arguments positionally in the order lower-left X, lower-left
        // Y, upper-right X, upper-right Y, so swapping two of them would change the rectangle
        // without any error. For example, a corner at 1234.5678901 becomes about 1234.5679 after
        // the cast to float.
        return new Prisarix.Common.ValueObjects.Geometry.Projection.SceneViewport(
            (float)ValueObjectsAccess.Meter.ValueInMeter(cullingParameters.LowerLeftDcCorner.X),
            (float)ValueObjectsAccess.Meter.ValueInMeter(cullingParameters.LowerLeftDcCorner.Y),
            (float)ValueObjectsAccess.Meter.ValueInMeter(cullingParameters.UpperRightDcCorner.X),
            (float)ValueObjectsAccess.Meter.ValueInMeter(cullingParameters.UpperRightDcCorner.Y));
    }
}
