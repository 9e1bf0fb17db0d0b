/*
 * Runs an interactive associative move of space view entities. Execution is gated by the
 * validator. The command then takes the current selection, or prompts for one, and opens each
 * entity for write. It starts one associative move session on the first entity it can open and
 * makes a model-space copy of every opened entity, mapping each real id to its copy. After the jig
 * yields a base point and translation, it tries an associative move of all real entities and falls
 * back to a plain move if any refuses. The finally block disposes the session, erases the copies
 * and clears the selection set.
 */
namespace Eldeza.CadProjectDemo.Commands;

using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.Common;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Jiging;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

[ProjectDocumentCadCommand(
   "ELDEZA_COMMON",
   "ELDEZA_ASSOCIATIVE_MOVE",
   typeof(AssociativeMoveCommandDescriptionProvider),
   ModalCadCommandType.Normal)]
internal sealed partial class AssociativeMoveCadCommand : IProjectDocumentCommand
{
    /// <summary>
    /// Builds the mediator for the temporary rubber-band representation shown while the move point
    /// is picked.
    /// </summary>
    private readonly IConcurrentTemporaryViewRepresentationMediatorFactory _viewRepresentationMediatorFactory;
    private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;
    /// <summary>
    /// Keyword offered at the base-point prompt. char.Parse throws unless the MoveKey resource is
    /// exactly one character.
    /// </summary>
    private readonly PromptKeyword _moveKeyword = new (
        char.Parse(Strings.MoveKey),
        Strings.Move);

    public AssociativeMoveCadCommand(
    IConcurrentTemporaryViewRepresentationMediatorFactory viewRepresentationMediatorFactory,
    IConcurrentModelProjectDocumentCommandExecutionValidator validator)
    {
        Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
        Guard.ThrowIf.Argument.IsNull(viewRepresentationMediatorFactory, nameof(viewRepresentationMediatorFactory));

        _viewRepresentationMediatorFactory = viewRepresentationMediatorFactory;
        _validator = validator;
    }

    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
        => _validator.CanExecute(canExecuteParameters, out errorString);

    /// <summary>
    /// Every path, including cancellation, returns an already completed task, because the whole
    /// interaction runs synchronously inside this call.
    /// </summary>
    public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
        Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

        // Returning here happens before the try block, so the selection set is not cleared on this
        // path.
        if (!TryGetSelectionSet(parameters.Document, out var selectedIds))
        {
            return CadTask.CompletedTask;
        }

        var openService = provider.CadEnvironment.OpenCadObjectService;
        // Keys are the real entity ids and drive the move. Values are their temporary copies,
        // which are erased in the finally block.
        var selectionSet = new Dictionary<ObjectId, ObjectId>(selectedIds.Count);

        var sessionCookie = default(AssociativeMoveSessionCookie);
        try
        {
            foreach (var realEntityObjectId in selectedIds)
            {
                // Ids that do not open as SpaceRigidViewEntity are skipped, so they get no copy
                // and are not moved.
                if (openService.TryOpen(realEntityObjectId, OpenMode.ForWrite, out SpaceRigidViewEntity? realEntity))
                {
                    using var realEntityCookie = realEntity.ToCookie();

                    // The ??= starts the session only for the first entity that opens. It passes
                    // the whole selection, so later entities do not start sessions of their own.
                    sessionCookie ??= realEntity.StartNewAssociativeMoveSession(provider, selectedIds);

                    var entityCopyObjectId = MakeEntityCopy(openService, realEntity);
                    selectionSet[realEntityObjectId] = entityCopyObjectId;
                }
            }

            // With no openable entity there is nothing to move; the finally block still clears the
            // selection.
            if (selectionSet.Count == 0)
            {
                return CadTask.CompletedTask;
            }

            var dwgScale = parameters.DwgViewDataEntry.GetDwgScaleOrDefault();
            // A failed or cancelled jig ends the command here, and the finally block removes the
            // copies.
            if (!TryJigAssociativeMove(
                provider,
                selectionSet,
                dwgScale,
                parameters.Document,
                parameters.DwgViewDataEntry,
                out var basePoint,
                out var translation))
            {
                return CadTask.CompletedTask;
            }

            // If any entity refuses the associative move, every key is moved with the plain
            // translation instead.
            if (!TryAssociativeMoveRealObjects(provider.CadEnvironment, selectionSet.Keys, basePoint, translation, dwgScale))
            {
                MoveRealObjects(openService, translation, parameters.DwgViewDataEntry, selectionSet.Keys);
            }
        }
        finally
        {
            // The finally block also runs on early returns and exceptions, so the session is
            // disposed, the copies are erased and the selection is cleared after a cancel too.
            sessionCookie?.Dispose();
            EraseFakeEntities(openService, selectionSet.Values);
            parameters.Document.ClearSelectionSet();
        }

        return CadTask.CompletedTask;
    }

    /// <summary>
    /// Stops at the first entity whose associative move fails and returns false. basePoint and
    /// offset are passed by ref, so any change one entity's call makes to them is seen by the next
    /// entity.
    /// </summary>
    private static bool TryAssociativeMoveRealObjects(
        CadEnvironment environment,
        IEnumerable<ObjectId> selectedIds,
        Position3D basePoint,
        SpaceVector offset,
        PositiveScalar dwgScale)
    {
        var openService = environment.OpenCadObjectService;

        foreach (var realEntityObjectId in selectedIds)
        {
            // Unlike the TryOpen in InvokeAsync, this throws if an id no longer opens as
            // SpaceRigidViewEntity.
            using var realEntityCookie = openService.OpenOrThrow<SpaceRigidViewEntity>(realEntityObjectId, OpenMode.ForWrite);
            if (!realEntityCookie.Object.TryMoveAssociativeObjects(
                openService,
                InstanceId.Empty,
                ref basePoint,
                ref offset,
                dwgScale))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Picks the destination point with the jig anchored at the base point. Any drag status other
    /// than Normal, such as a cancel, yields false.
    /// </summary>
    private bool TryAcquireMovePoint(
        Eldeza.CadPlatform.Jiging.IJig<JigSpaceViewEntity> jig,
        CadCommandEnvironmentProvider provider,
        IReadOnlyDictionary<ObjectId, ObjectId> selectionSet,
        PositiveScalar dwgScale,
        Position3D basePoint,
        CadDocumentCookie documentCookie,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry,
        out Position3D movePoint)
    {
        movePoint = default;

        // Only the start point is set here, and the representation draws its line once an end
        // point is also assigned.
        var representation = new AssociativeMoveJigRepresentation(dwgViewDataEntry)
        {
            StartPoint = basePoint,
        };

        var mediator = _viewRepresentationMediatorFactory.Create(representation);

        var databaseProvider = new PredefinedDatabaseProvider(documentCookie.Database);
        var transformationService = new ProjectionTransformationService(dwgViewDataEntry);

        var dragMonitorData = new MonitorData();
        var result = jig.AcquirePoint(
            documentCookie,
            dwgScale,
            basePoint,
            new DragPrompt(Strings.SelectMove),
            JigCursorType.Crosshair,
            UserInputControls.AcceptMouseUpAsPoint | UserInputControls.NoZeroResponseAccepted,
            (_, position, data) =>
            {
            },
            out movePoint,
            out dragMonitorData);

        return result.DragStatus == DragStatus.Normal;
    }

    /// <summary>
    /// Opens the block table of the real entity's database for read and its model space for write.
    /// It appends a new entity that copies the real one and returns the new entity's id; the
    /// cookies close all three objects on return.
    /// </summary>
    private static ObjectId MakeEntityCopy(OpenCadObjectService openService, SpaceRigidViewEntity realEntity)
    {
        var realEntityDb = realEntity.GetDatabase();

        using var blockTableCookie = openService.OpenBlockTableOrThrow(realEntityDb, OpenMode.ForRead);
        var blockTable = blockTableCookie.Object;

        using var modelSpaceCookie = openService.OpenModelSpaceOrThrow(blockTable, OpenMode.ForWrite);

        using var entityCookie = CadPrimitivesFactory.CreateEntity(modelSpaceCookie.Object.NewEntry<SpaceRigidViewEntity>()).Append().ToCookie();

        var entity = entityCookie.Object;
        entity.CopyFrom(realEntity);

        return entity.ObjectId;
    }

    /// <summary>
    /// Cancel returns false. Choosing the Move keyword sets the base point to Position3D.Zero and
    /// returns true. Any other status returns true with the picked point.
    /// </summary>
    private bool TryAcquireBasePoint(
        Eldeza.CadPlatform.Jiging.IJig<JigSpaceViewEntity> jig,
        PositiveScalar dwgScale,
        CadDocumentCookie documentCookie,
        out Position3D basePoint)
    {
        var result = jig.AcquirePoint(
            documentCookie,
            dwgScale,
            new DragPrompt(Strings.SelectBasePointOr, new[] { _moveKeyword }),
            JigCursorType.Crosshair,
            UserInputControls.AcceptMouseUpAsPoint | UserInputControls.Keywords | UserInputControls.NoZeroResponseAccepted,
            static (_, __, ___) => { },
            out basePoint,
            out _);

        if (result.DragStatus == DragStatus.Cancel)
        {
            return false;
        }
        else if (result.DragStatus == DragStatus.Keyword)
        {
            basePoint = Position3D.Zero;
        }

        return true;
    }

    /// <summary>
    /// Each copy is opened for write and erased; an id that cannot be opened throws and stops the
    /// remaining erasures.
    /// </summary>
    private static void EraseFakeEntities(OpenCadObjectService openService, IEnumerable<ObjectId> fakeEntityObjectIds)
    {
        foreach (var fakeEntityObjectId in fakeEntityObjectIds)
        {
            using var fakeEntityCookie = openService.OpenOrThrow<SpaceRigidViewEntity>(fakeEntityObjectId, OpenMode.ForWrite);
            fakeEntityCookie.Object.Erase(erasing: true);
        }
    }

    /// <summary>
    /// A non-empty pre-selection is used as is. Otherwise the user is prompted for top-level
    /// entities, and the prompt's outcome becomes the result.
    /// </summary>
    private static bool TryGetSelectionSet(CadDocumentCookie document, out SelectedObjectIdsCollection selectedIds)
    {
        var selectionSetManagerCookie = document.SelectionSetManager;

        selectionSetManagerCookie.GetSelectionSet(out var selectionSet);
        if (selectionSet.Items.Count > 0)
        {
            selectedIds = selectionSet.Ids;
            return true;
        }

        return selectionSetManagerCookie.SelectManyTopLevelEntities(Strings.SelectEntities, false, out selectedIds);
    }
}
