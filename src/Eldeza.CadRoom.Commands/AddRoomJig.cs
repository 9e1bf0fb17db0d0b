/*
 * Lets the user trace a room outline point by point while a live preview follows the cursor. The
 * constructor creates the jig, a database provider, a RoomJigRepresentation and a mediator that
 * shows that representation as temporary graphics. AcquireReferencePoints loops over point
 * prompts. On each pass the drag callback appends a rubber-band point or moves it. Cancel or wrong
 * input drops that point and ends the loop, and the remove-last keyword drops it together with the
 * previous point. The Points list is shared state: the jig writes it and the representation draws
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Common;
using Eldeza.CadPlatform;
using Eldeza.CadRoom.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.Utils;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Scaffolding;
using Strings = Eldeza.CadRoom.Commands.Resources.Strings;

namespace Eldeza.CadRoom.Commands;

internal sealed class AddRoomJig : Disposable
{
    /// <summary>
    /// The key character is parsed from a resource string, so that string must be exactly one
    /// character or the type initializer throws.
    /// </summary>
    private static readonly PromptKeyword RemoveLastKeyword = new(char.Parse(Strings.RemoveLastKey), Strings.RemoveLast);

    private readonly PredefinedDatabaseProvider _databaseProvider;
    private readonly ProjectDocumentCommandParameters _parameters;
    private readonly CadPlatform.Jiging.IJig<JigSpaceViewEntity> _jig;
    private readonly RoomJigRepresentation _jigRepresentation;
    private readonly ITemporaryViewRepresentationMediator<RoomJigRepresentation> _mediator;

    public AddRoomJig(CadEnvironment environment,
                      ProjectDocumentCommandParameters parameters,
                      IConcurrentTemporaryViewRepresentationMediatorFactory viewRepresentationMediatorFactory)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, nameof(environment));
        Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));
        Guard.ThrowIf.Argument.IsNull(viewRepresentationMediatorFactory, nameof(viewRepresentationMediatorFactory));

        _parameters = parameters;
        _jig = environment.JigFactory.Create<JigSpaceViewEntity>();

        _databaseProvider = new PredefinedDatabaseProvider(parameters.Document.Database);
        _jigRepresentation = new RoomJigRepresentation(parameters.DwgViewDataEntry);
        _mediator = viewRepresentationMediatorFactory.Create(_jigRepresentation);
    }

    public bool AcquireReferencePoints(CadDocumentCookie documentCookie,
                                       Position3D startPosition,
                                       out IReadOnlyList<Position3D> referencePoints)
    {
        Guard.ThrowIf.Argument.IsNull(documentCookie, nameof(documentCookie));

        _jigRepresentation.Points.Clear();
        _jigRepresentation.Points.Add(startPosition);

        while (true)
        {
            // With only the start point there is nothing the user may remove, so the keyword is
            // offered from the second point on.
            var keywords = _jigRepresentation.Points.Count < 2
                ? Array.Empty<PromptKeyword>()
                : new[] { RemoveLastKeyword };

            // Captured before the drag so the callback can tell whether its rubber-band point is
            // already appended. With 3 points, the first callback call adds a fourth and later
            // calls overwrite index 3.
            var pointsCount = _jigRepresentation.Points.Count;

            var scale = _parameters.DwgViewDataEntry.GetDwgScaleOrDefault();

            var result = _jig.AcquirePoint(
                documentCookie,
                scale,
                _jigRepresentation.Points.Last(),
                new DragPrompt(
                    Strings.SpecifyNextRoomPoint,
                    keywords),
                JigCursorType.EntitiesSelection,
                UserInputControls.Accept3dCoordinates |
                UserInputControls.NullResponseAccepted,
                (entity, point, _) =>
                {
                    // Called on every drag update, with the "IfNeeded" naming suggesting only the
                    // first call does the setup work.
                    entity.SetupEntityIfNeeded(_databaseProvider, _mediator);
                    // The cursor's Z is replaced by the start point's Z, so every outline point
                    // lies in the start point's plane.
                    point = new Position3D(point.X, point.Y, startPosition.Z);

                    if (_jigRepresentation.Points.Count < pointsCount + 1)
                        _jigRepresentation.Points.Add(point);
                    else
                    {
                        var items = _jigRepresentation.Points;
                        items[^1] = point;
                    }
                },
                out _,
                out _);

            // Drops the rubber-band point the callback appended and ends input, keeping only the
            // points accepted so far.
            if (result.DragStatus is DragStatus.RejectedWrongInput or DragStatus.Cancel)
            {
                _jigRepresentation.Points.RemoveAt(_jigRepresentation.Points.Count - 1);
                break;
            }

            // Any other result keeps the point the callback placed as an accepted vertex and
            // prompts again.
            if (result.PromptKeyword != RemoveLastKeyword) continue;

            // Two removals undo the rubber-band point and the last accepted vertex. Start plus two
            // picks plus preview is 4 points, leaving 2.
            _jigRepresentation.Points.RemoveAt(_jigRepresentation.Points.Count - 1);
            _jigRepresentation.Points.RemoveAt(_jigRepresentation.Points.Count - 1);
        }

        // Returns the live list held by the representation, not a copy, and the result is true on
        // every exit path.
        referencePoints = _jigRepresentation.Points;
        return true;
    }

    protected override void FreeManagedResources() => _jig.Dispose();
}
