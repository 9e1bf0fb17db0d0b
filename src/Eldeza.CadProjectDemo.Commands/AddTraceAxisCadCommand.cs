/*
 * Interactive CAD command that lets the user draw a trace axis as a straight line or as a
 * three-point arc, then sends the points to the repository as an AddTraceAxisCommand. InvokeAsync
 * runs the prompt loop and passes the chosen branch to TryLineJig or TryArcJig. These share the
 * loop's jig and fill a jig representation's AxisPoints list, which a preview mediator draws. The
 * repository client runs the command only after a branch has built it, and any errors it reports
 * appear in a warning box. Cancelling at a prompt ends the command without sending anything.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.Common;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform.Jiging;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.Core.Wpf;
using Eldeza.Editor.Basic.Events.TraceAxis;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Eldeza.CadProjectDemo.Commands
{
    /// <summary>
    /// Registers the command under the ELDEZA_COMMON group with the name ELDEZA_ADD_TRACE_AXIS. The
    /// provider type supplies its description.
    /// </summary>
    [ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_ADD_TRACE_AXIS", typeof(AddTraceAxisCommandDescriptionProvider), Prisarix.CadInterop.Commands.ModalCadCommandType.Normal)]
    internal sealed class AddTraceAxisCadCommand : IProjectDocumentCommand
    {
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;
        private readonly IModalWindowService _modalWindowService;
        private readonly IConcurrentTemporaryViewRepresentationMediatorFactory _viewRepresentationMediatorFactory;
        /// <summary>
        /// These keywords let the user switch between line and arc entry; char.Parse throws if a
        /// key resource is not exactly one character.
        /// </summary>
        private readonly PromptKeyword _lineKeyword = new PromptKeyword(char.Parse(Resources.Strings.LineKey), Resources.Strings.Line);
        private readonly PromptKeyword _arcKeyword = new PromptKeyword(char.Parse(Resources.Strings.ArcKey), Resources.Strings.Arc);

        public AddTraceAxisCadCommand(
            IConcurrentRepositoryCommandsClient commandsClient,
            IModalWindowService modalWindowService,
            IConcurrentTemporaryViewRepresentationMediatorFactory viewRepresentationMediatorFactory,
            IConcurrentModelProjectDocumentCommandExecutionValidator validator)
        {
            Guard.ThrowIf.Argument.IsNull(validator);
            Guard.ThrowIf.Argument.IsNull(viewRepresentationMediatorFactory);
            Guard.ThrowIf.Argument.IsNull(commandsClient);
            Guard.ThrowIf.Argument.IsNull(modalWindowService);

            _commandsClient = commandsClient;
            _modalWindowService = modalWindowService;
            _viewRepresentationMediatorFactory = viewRepresentationMediatorFactory;
            _validator = validator;
        }

        /// <summary>
        /// Availability is decided entirely by the injected validator, which also supplies the
        /// error text.
        /// </summary>
        public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string? errorString) => _validator.CanExecute(canExecuteParameters, out errorString);
        public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
        {
            Guard.ThrowIf.Argument.IsNull(provider);
            Guard.ThrowIf.Argument.IsNull(parameters);

            var dwgViewDataEntry = parameters.DwgViewDataEntry;

            AddTraceAxisCommand command;

            // The loop goes back to the first prompt when the arc branch ends without a picked
            // start point, for example when the user chooses the line keyword there. It exits only
            // by break with a built command, by return, or by the exception below.
            while (true)
            {
                var cadEnvironment = provider.CadEnvironment;
                var jigFactory = cadEnvironment.JigFactory;

                // A new jig is created on every pass and disposed when the pass ends, including on
                // break and return, so the line and arc helpers use it only within this iteration.
                using var jig = jigFactory.Create<JigSpaceViewEntity>();

                // The first prompt offers only the arc keyword, and no preview exists yet, so the
                // update callback does nothing.
                var firstDragResult = jig.AcquirePoint(
                    parameters.Document,
                    dwgViewDataEntry.GetDwgScaleOrDefault(),
                    new(Resources.Strings.SpecifyStartPointOfLineOr, [_arcKeyword]),
                    JigCursorType.Crosshair,
                    UserInputControls.NullResponseAccepted,
                    static (_, _, _) => { },
                    out var firstPoint,
                    out _);

                if (firstDragResult.DragStatus == DragStatus.Cancel)
                {
                    return;
                }

                // A picked point selects the default line mode, and that point becomes the line's
                // start.
                if (firstDragResult.DragStatus == DragStatus.Normal)
                {
                    if (!TryLineJig(parameters, dwgViewDataEntry, firstPoint, jig, out var lineCommand))
                    {
                        return;
                    }

                    command = lineCommand;

                    break;
                }
                else if (firstDragResult.PromptKeyword == _arcKeyword)
                {
                    // After the arc keyword, a second prompt asks for the arc start; choosing the
                    // line keyword there falls through, and the loop returns to the first prompt.
                    var secondDragResult = jig.AcquirePoint(
                    parameters.Document,
                    dwgViewDataEntry.GetDwgScaleOrDefault(),
                    new(Resources.Strings.SpecifyStartPointOfArcOr, [_lineKeyword]),
                    JigCursorType.Crosshair,
                    UserInputControls.NullResponseAccepted,
                    static (_, _, _) => { },
                    out var arcStartPoint,
                    out _);

                    if (secondDragResult.DragStatus == DragStatus.Cancel)
                    {
                        return;
                    }

                    if (secondDragResult.DragStatus == DragStatus.Normal)
                    {
                        if (!TryArcJig(parameters, dwgViewDataEntry, arcStartPoint, jig, out var arcCommand))
                        {
                            return;
                        }

                        command = arcCommand;

                        break;
                    }
                }
                else if (firstDragResult.DragStatus == DragStatus.Keyword)
                {
                    // Any other keyword is unexpected, since the first prompt offered only the arc
                    // keyword.
                    throw new KeyNotFoundException($"Key {firstDragResult.PromptKeyword} not found");
                }
            }

            // The command runs on the repository, and the continuation resumes on the CAD thread,
            // so the message box below is shown from that thread.
            var commandResult = await _commandsClient.ExecuteCommandAsync(command).ContinueOnCadThread();

            // A warning appears only when the command returned an output whose data could not be
            // read; the errors are joined with "; ", so errors A and B read as "A; B".
            if (commandResult.TryGetOutput(out var output) && !output.TryGetData(out _, out var errors))
            {
                _modalWindowService.ShowMessageBox(Resources.Strings.CannotAddAxis(string.Join("; ", errors)), Resources.Strings.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Runs the two remaining arc prompts from the picked start point, first for the second
        /// point and then for the end point, each with a live preview. Returns false if either
        /// prompt is cancelled. Otherwise it builds a command from the representation's
        /// interpolation and AxisPoints, which normally holds start, second and end in that order.
        /// </summary>
        private bool TryArcJig(
            ProjectDocumentCommandParameters parameters,
            IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry,
            Position3D insertPosition,
            Eldeza.CadPlatform.Jiging.IJig<JigSpaceViewEntity> jig,
            [NotNullWhen(true)] out AddTraceAxisCommand? arcAxisCommand
            )
        {
            // The out value must be set before any return, and it stays null on both false paths.
            arcAxisCommand = null;

            var representation = new ArcAxisJigRepresentation(dwgViewDataEntry);
            representation.AxisPoints.Add(insertPosition);

            // The mediator and database provider are captured by the preview callback, which
            // attaches them to the jig entity as the drag updates.
            var mediator = _viewRepresentationMediatorFactory.Create(representation);
            var databaseProvider = new PredefinedDatabaseProvider(parameters.Document.Database);

            var secondPointDragResult = jig.AcquirePoint(
                parameters.Document,
                dwgViewDataEntry.GetDwgScaleOrDefault(),
                insertPosition,
                new(Resources.Strings.SpecifySecondPointOfArc),
                JigCursorType.Crosshair,
                UserInputControls.NullResponseAccepted,
                (entity, point, _) =>
                {
                    entity.SetupEntityIfNeeded(databaseProvider, mediator);

                    // On the first update the list grows to two points; after that only the last
                    // entry is replaced, so mouse moves keep it at [start, cursor].
                    if (representation.AxisPoints.Count < 2)
                    {
                        representation.AxisPoints.Add(point);

                        return;
                    }

                    representation.AxisPoints[representation.AxisPoints.Count - 1] = point;
                },
                out var secondPoint,
                out _);

            if (secondPointDragResult.DragStatus == DragStatus.Cancel)
            {
                return false;
            }

            // Only a Normal result writes the picked point into slot 1; any other non-cancel
            // status keeps whatever the preview left there.
            if (secondPointDragResult.DragStatus == DragStatus.Normal)
            {
                if (representation.AxisPoints.Count < 2)
                {
                    representation.AxisPoints.Add(secondPoint);
                }
                else
                {
                    representation.AxisPoints[1] = secondPoint;
                }
            }

            // The end-point prompt uses the second point as its base point, and its callback skips
            // entity setup, which the previous prompt's callback performs.
            var lastPointDragResult = jig.AcquirePoint(
                parameters.Document,
                dwgViewDataEntry.GetDwgScaleOrDefault(),
                secondPoint,
                new(Resources.Strings.SpecifyEndPointOfArc),
                JigCursorType.Crosshair,
                UserInputControls.NullResponseAccepted,
                (_, point, _) =>
                {
                    // The first update here adds the cursor as slot 2, and later moves overwrite
                    // it, giving [start, second, cursor].
                    if (representation.AxisPoints.Count < 3)
                    {
                        representation.AxisPoints.Add(point);

                        return;
                    }

                    representation.AxisPoints[representation.AxisPoints.Count - 1] = point;
                },
                out var lastPoint,
                out _);

            if (lastPointDragResult.DragStatus == DragStatus.Cancel)
            {
                return false;
            }

            // As with the second point, only Normal writes slot 2, either by appending or by
            // replacing the previewed value.
            if (lastPointDragResult.DragStatus == DragStatus.Normal)
            {
                if (representation.AxisPoints.Count < 3)
                {
                    representation.AxisPoints.Add(lastPoint);
                }
                else
                {
                    representation.AxisPoints[2] = lastPoint;
                }
            }

            // The points are sent as picked, paired with an identity matrix.
            arcAxisCommand = new AddTraceAxisCommand(
            parameters.ProductId,
            TransformationMatrix.Identity,
            representation.TraceSegmentInterpolation,
            representation.AxisPoints
            );

            return true;
        }

        /// <summary>
        /// Line counterpart of TryArcJig with a single prompt for the end point; on success the
        /// command carries two points, start then end, for example [(0,0,0), (10,0,0)].
        /// </summary>
        private bool TryLineJig(
            ProjectDocumentCommandParameters parameters,
            IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry,
            Position3D insertPosition,
            Eldeza.CadPlatform.Jiging.IJig<JigSpaceViewEntity> jig,
            [NotNullWhen(true)] out AddTraceAxisCommand? command)
        {
            var representation = new LineAxisJigRepresentation(dwgViewDataEntry);
            representation.AxisPoints.Add(insertPosition);

            var mediator = _viewRepresentationMediatorFactory.Create(representation);
            var databaseProvider = new PredefinedDatabaseProvider(parameters.Document.Database);

            var lastPointDragResult = jig.AcquirePoint(
                parameters.Document,
                dwgViewDataEntry.GetDwgScaleOrDefault(),
                insertPosition,
                new(Resources.Strings.SpecifyEndPointOfLine),
                JigCursorType.Crosshair,
                UserInputControls.NullResponseAccepted,
                (entity, point, _) =>
                {
                    entity.SetupEntityIfNeeded(databaseProvider, mediator);

                    // The first update appends the cursor, and later updates replace it, keeping
                    // the list at [start, cursor].
                    if (representation.AxisPoints.Count < 2)
                    {
                        representation.AxisPoints.Add(point);

                        return;
                    }

                    representation.AxisPoints[representation.AxisPoints.Count - 1] = point;
                },
                out var lastPoint,
                out _);

            if (lastPointDragResult.DragStatus == DragStatus.Cancel)
            {
                command = null;

                return false;
            }

            // Only Normal writes the picked end into slot 1; other non-cancel statuses keep the
            // last previewed point.
            if (lastPointDragResult.DragStatus == DragStatus.Normal)
            {
                if (representation.AxisPoints.Count < 2)
                {
                    representation.AxisPoints.Add(lastPoint);
                }
                else
                {
                    representation.AxisPoints[1] = lastPoint;
                }
            }

            command = new AddTraceAxisCommand(
                parameters.ProductId,
                TransformationMatrix.Identity,
                representation.TraceSegmentInterpolation,
                representation.AxisPoints
            );

            return true;
        }
    }
}
