/*
 * Draws a temporary view representation by wrapping the host's world-draw context through the
 * shared draw creator. The wrapped context goes to the representation's own SubWorldDraw, together
 * with an EntityController built from the graphic controller. The representation is fixed at
 * construction, and nothing is cached between draws.
 */
using Eldeza.CadPlatform.CadObjectInheritors;
using Eldeza.MeshDecimation;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewEntities.TemporaryEntity
{
    internal sealed class TemporaryViewRepresentationMediator<TRepresentation> : ITemporaryViewRepresentationMediator<TRepresentation> where TRepresentation : class, ITemporaryViewRepresentation
    {
        /// <summary>
        /// Supplied by the factory, which hands the same instance to each mediator it creates.
        /// </summary>
        private readonly IConcurrentGiDrawForVisualisationCreator _giDrawForVisualisationCreator;
        public TemporaryViewRepresentationMediator(TRepresentation viewRepresentation, IConcurrentGiDrawForVisualisationCreator giDrawForVisualisationCreator)
        {
            ThrowIf.Argument.IsNull(giDrawForVisualisationCreator, "giDrawForVisualisationCreator");
            ThrowIf.Argument.IsNull(viewRepresentation, "viewRepresentation");
            ViewRepresentation = viewRepresentation;
            _giDrawForVisualisationCreator = giDrawForVisualisationCreator;
        }
        /// <summary>
        /// Get-only, so a mediator always draws the representation it was created with.
        /// </summary>
        public TRepresentation ViewRepresentation { get; }
        public void SubWorldDraw(IEntityDatabaseProvider databaseProvider, Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw giWorldDraw, Prisarix.CadInterop.Objects.CustomObjects.GraphicController graphicController)
        {
            ThrowIf.Argument.IsNull(giWorldDraw, "giWorldDraw");
            ThrowIf.Argument.IsNull(databaseProvider, "databaseProvider");
            // A new wrapped context is built on each draw from the representation's
            // DwgViewDataEntry, the minimum precision range and the FakeObject draw kind, with
            // null as the last argument.
            IGiWorldDraw wrappedGiWorldDraw = _giDrawForVisualisationCreator.CreateWorldDraw(giWorldDraw, databaseProvider, ViewRepresentation.DwgViewDataEntry, PrecisionRange.MinRange, EntityDrawKind.FakeObject, null);
            // graphicController is not null-checked here; it is wrapped as given in a new
            // EntityController on each draw.
            EntityController entityController = new EntityController(graphicController);
            ViewRepresentation.SubWorldDraw(wrappedGiWorldDraw, entityController);
        }
    }
}
