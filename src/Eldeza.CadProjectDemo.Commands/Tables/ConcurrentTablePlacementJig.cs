/*
 * Runs the interactive placement step for a table view. The user either picks a point, which gives
 * an insert command, or switches by keyword to stamp mode and picks a stamp to hold the table.
 * TryAcquire loops on the jig until it gets a usable answer or the drag ends with any other
 * status, in which case it returns no command. A stamp pick that the refusal rules reject is
 * reported and prompted again. One instance is shared per project lifetime scope.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Common;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Jiging;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.EventBroker;
using Eldeza.Notification;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.InternationalSystemOfUnits;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.CadProjectDemo.Commands.Tables;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTablePlacementJig : IConcurrentTablePlacementJig
{
    /// <summary>
    /// The keyword letters come from localized strings through char.Parse, which throws unless each
    /// string is exactly one character.
    /// </summary>
    private static readonly PromptKeyword StampKeyword = new(char.Parse(Strings.StampKey), Strings.Stamp);
    private static readonly PromptKeyword PointKeyword = new(char.Parse(Strings.PointKey), Strings.Point);

    private readonly IConcurrentTablePlacementStampFinder _stampFinder;
    private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
    private readonly IConcurrentEventPublisher _eventPublisher;

    public ConcurrentTablePlacementJig(IConcurrentTablePlacementStampFinder stampFinder, IConcurrentReadOnlyDwgViewDocumentContainer documentContainer, IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(documentContainer);
        Guard.ThrowIf.Argument.IsNull(stampFinder);

        _stampFinder = stampFinder;
        _documentContainer = documentContainer;
        _eventPublisher = eventPublisher;
    }

    public bool TryAcquire(CadEnvironment environment, ProjectDocumentCommandParameters parameters, ITablePlacementCommands placementCommands, [NotNullWhen(true)] out IFallibleRepositoryCommand<EmptyOutput>? command)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, nameof(environment));
        Guard.ThrowIf.Argument.IsNull(parameters);
        Guard.ThrowIf.Argument.IsNull(placementCommands);

        // Stamp mode is offered only on documentation sheets whose subtype allows several stamps,
        // and the scale is passed to every point acquisition.
        bool stampModeAvailable = IsStampModeAvailable(parameters.DwgViewDataEntry.GetData());
        PositiveScalar viewportScale = parameters.DwgViewDataEntry.GetDwgScaleOrDefault();
        bool stampMode = false;
        using Eldeza.CadPlatform.Jiging.IJig<JigSpaceViewEntity> jig = environment.JigFactory.Create<JigSpaceViewEntity>();
        FamilyId stampId;
        while (true)
        {
            var result = jig.AcquirePoint(parameters.Document, viewportScale,
                GetPrompt(stampModeAvailable, stampMode),
                cursorType: stampMode ? JigCursorType.NoArrows : JigCursorType.ConstraintXyz,
                inputControls: UserInputControls.UseBasePointElevationSettingDisabled,
                (_, _, _) => { },
                out Prisarix.Common.ValueObjects.Common.Position3D worldPoint,
                out MonitorData monitorData);
            // Either keyword flips the mode and prompts again: Stamp enters stamp mode and Point
            // returns to point mode.
            if (result.DragStatus == DragStatus.Keyword)
            {
                stampMode = !stampMode;
                continue;
            }
            // Any other status, such as a cancel, ends placement with no command.
            if (result.DragStatus != DragStatus.Normal)
            {
                command = null;
                return false;
            }
            // The picked world point becomes the translation of a matrix with the standard X, Y
            // and Z axes, so the table is inserted unrotated.
            if (!stampMode)
            {
                command = placementCommands.CreateInsertCommand(parameters.ViewId,
                    new TransformationMatrix(worldPoint, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
                return true;
            }
            // A failed lookup has already notified the user, so the loop prompts again while
            // staying in stamp mode.
            if (TryGetStampForTable(parameters.ViewId, monitorData.PickedEntities, out stampId))
                break;
        }
        command = placementCommands.CreatePlaceInStampCommand(parameters.ViewId, stampId);
        return true;
    }

    private static bool IsStampModeAvailable(ISpaceDwgViewData viewData)
        => viewData is DocumentationSheetViewData sheetViewData
            && SheetStampRules.AllowsSeveralStamps(sheetViewData.Subtype);

    /// <summary>
    /// Stamp mode always offers Point to switch back, and point mode offers Stamp only when stamp
    /// mode is available.
    /// </summary>
    private static DragPrompt GetPrompt(bool stampModeAvailable, bool stampMode)
    {
        if (stampMode)
            return new DragPrompt(Strings.SpecifyStampOr, new[] { PointKeyword });
        if (!stampModeAvailable)
            return new DragPrompt(Strings.SelectInsertionPoint);
        return new DragPrompt(Strings.SpecifyInsertionPointOr, new[] { StampKeyword });
    }

    private bool TryGetStampForTable(ViewId sheetId, IEnumerable<ObjectId> entityIdsUnderCursor, out FamilyId stampId)
    {
        stampId = default;
        if (!TryFindStamp(sheetId, entityIdsUnderCursor, out TablePlacementStamp? stamp))
        {
            _eventPublisher.PublishNotification(Strings.NoStampUnderCursor, NotificationLevel.Error);
            return false;
        }
        if (TryGetRefusal(stamp, out string? refusal))
        {
            _eventPublisher.PublishNotification(refusal, NotificationLevel.Error);
            return false;
        }
        stampId = stamp.StampId;
        return true;
    }

    /// <summary>
    /// The checks run in order and the first match wins. They are a stamp family built from a table
    /// stamp part, then a title block form that cannot carry a table, then a stamp that already
    /// holds a table.
    /// </summary>
    private static bool TryGetRefusal(TablePlacementStamp stamp, [NotNullWhen(true)] out string? refusal)
    {
        if (FamilyByTemplateIdProvider.IsFamilyByTableStampPart(stamp.StampId))
        {
            refusal = Strings.TableCannotBePlacedInTablePartStamp;
            return true;
        }
        if (!SheetStampRules.CanCarryTable(stamp.TitleBlockForm))
        {
            refusal = Strings.TableCannotBePlacedInTitleStamp;
            return true;
        }
        if (stamp.HasTable)
        {
            refusal = Strings.StampAlreadyContainsTable;
            return true;
        }
        refusal = null;
        return false;
    }

    /// <summary>
    /// A sheet that is not in the document container yields no stamp, which the caller reports as
    /// nothing under the cursor.
    /// </summary>
    private bool TryFindStamp(ViewId sheetId, IEnumerable<ObjectId> entityIdsUnderCursor, [NotNullWhen(true)] out TablePlacementStamp? stamp)
    {
        if (!_documentContainer.TryGetDocument(sheetId, out DwgViewDocumentReference sheetReference))
        {
            stamp = null;
            return false;
        }
        return _stampFinder.TryFind(sheetReference.DwgViewDocumentObjectIdMap, entityIdsUnderCursor, out stamp);
    }
}
