// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the base of a plug-in's custom drawn entities.
using System;
using Prisarix.CadInterop.CustomGrip;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.CustomObjects
{
    /// <summary>
    /// A custom (plug-in defined) entity, a database object that is drawn.
    /// </summary>
    public abstract class CadDbEntityBase : CadDbObjectBase, ICadDbEntity
    {
        private ObjectId _layerId;

        protected CadDbEntityBase(ICadContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Where a drag of the entity's grips stands.
        /// </summary>
        public enum EntityDragStatus
        {
            Start,
            End,
            Abort
        }

        /// <summary>
        /// The entity's id in its database.
        /// </summary>
        public ObjectId ObjectId => Id;

        /// <summary>
        /// Whether the entity asked the host to redraw it.
        /// </summary>
        public bool GraphicsModifiedRecorded { get; private set; }

        /// <summary>
        /// The host's world draw entry: graphic parts are rebuilt when the entity asks for it, then the entity draws.
        /// </summary>
        public bool WorldDraw(IGiWorldDraw worldDraw)
        {
            var graphicController = CreateGraphicController();
            if (DoNeedInvalidateGraphicParts())
            {
                InvalidateGraphicParts(graphicController);
            }

            return SubWorldDraw(worldDraw, graphicController);
        }

        /// <summary>
        /// The host's viewport draw entry, asked after a world draw that gave false.
        /// </summary>
        public void ViewportDraw(IGiViewportDraw viewportDraw, ViewProps viewProps) =>
            SubViewportDraw(viewportDraw, viewProps, CreateGraphicController());

        /// <summary>
        /// The host's osnap entry: the points the entity offers for a snap mode.
        /// </summary>
        public CadPoint3D[] GetOsnapPoints(OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D worldToDisplayTransformation) =>
            SubGetOsnapPoints(CreateGraphicController(), osnapMode, gsSelectionMark, pickPoint, lastPoint, worldToDisplayTransformation);

        /// <summary>
        /// The host's grip entry: the entity's grip points.
        /// </summary>
        public CadPoint3D[] GetGripPoints() => SubGetGripPoints(CreateGraphicController());

        /// <summary>
        /// The host's grip entry: the custom grips the entity shows.
        /// </summary>
        public ICustomGripData[] GetCustomGripPoints(double viewUnitSize, int gripSize, CadVector3D viewDirection, int bitFlags) =>
            SubGetCustomGripPoints(CreateGraphicController(), viewUnitSize, gripSize, viewDirection, bitFlags);

        /// <summary>
        /// The host's grip move entry.
        /// </summary>
        public void MoveGripPointsAt(ICustomGripData[] gripAppData, CadVector3D offset, int bitFlags) =>
            SubMoveGripPointsAt(CreateGraphicController(), gripAppData, offset, bitFlags);

        /// <summary>
        /// The host's drag notice, given when a grip or move drag of the entity starts and when it ends or is aborted.
        /// </summary>
        public void NotifyDragStatus(EntityDragStatus status) => DragStatus(CreateGraphicController(), status);

        /// <summary>
        /// The layer the entity is on.
        /// </summary>
        public ObjectId LayerId() => _layerId;

        /// <summary>
        /// Puts the entity on a layer.
        /// </summary>
        public void SetLayer(ObjectId layerId, bool doSubEntities)
        {
            AssertWriteEnabled();
            _layerId = layerId;
        }

        /// <summary>
        /// The id of the block table record that owns the entity.
        /// </summary>
        public ObjectId BlockId() => OwnerId;

        /// <summary>
        /// The handle of the database the entity is in.
        /// </summary>
        public CadDatabaseCookie GetDatabase() => new(Database.Id);

        /// <summary>
        /// Asks the host to redraw the entity.
        /// </summary>
        public void RecordGraphicsModified(bool graphicsModified) => GraphicsModifiedRecorded = graphicsModified;

        /// <summary>
        /// Whether the graphic parts are to be rebuilt before the next draw.
        /// </summary>
        protected abstract bool DoNeedInvalidateGraphicParts();

        /// <summary>
        /// Rebuilds the graphic parts.
        /// </summary>
        protected abstract void InvalidateGraphicParts(GraphicController graphicController);

        /// <summary>
        /// What the entity tells the host about itself.
        /// </summary>
        protected abstract DrawableAttributes SubSetAttributes();

        /// <summary>
        /// Draws the entity; false asks for a viewport draw as well.
        /// </summary>
        protected abstract bool SubWorldDraw(IGiWorldDraw worldDraw, GraphicController graphicController);

        /// <summary>
        /// Draws what depends on the viewport.
        /// </summary>
        protected abstract void SubViewportDraw(IGiViewportDraw viewportDraw, ViewProps viewProps, GraphicController graphicController);

        /// <summary>
        /// Transforms the entity.
        /// </summary>
        protected abstract void SubTransformBy(CadMatrix3D xform);

        /// <summary>
        /// The entity's plain grip points.
        /// </summary>
        protected abstract CadPoint3D[] SubGetGripPoints(GraphicController graphicController);

        /// <summary>
        /// The entity's custom grips.
        /// </summary>
        protected abstract ICustomGripData[] SubGetCustomGripPoints(GraphicController graphicController, double viewUnitSize, int gripSize, CadVector3D viewDirection, int bitFlags);

        /// <summary>
        /// Moves custom grips by an offset.
        /// </summary>
        protected abstract void SubMoveGripPointsAt(GraphicController graphicController, ICustomGripData[] gripAppData, CadVector3D offset, int bitFlags);

        /// <summary>
        /// Moves plain grips by an offset.
        /// </summary>
        protected abstract void SubMoveGripPointsAt(int[] indices, CadVector3D offset);

        /// <summary>
        /// Tells the entity a drag starts or ends.
        /// </summary>
        protected abstract void DragStatus(GraphicController graphicController, EntityDragStatus entityDragStatus);

        /// <summary>
        /// Tells the entity its layer is being set.
        /// </summary>
        protected abstract void OnSetLayer(string layerName, bool doSubEntities, bool allowHiddenLayer);

        /// <summary>
        /// Sets the selection markers of a world draw.
        /// </summary>
        protected abstract void SubSetSelectionMarkersToWorld(IGsMarkerController gsMarkerController);

        /// <summary>
        /// Sets the selection markers of a viewport draw.
        /// </summary>
        protected abstract void SubSetSelectionMarkersToViewport(IGsMarkerController gsMarkerController);

        /// <summary>
        /// The entity's extents, null when it has none.
        /// </summary>
        protected abstract DbExtents? SubGetGeomExtents(GraphicController graphicController);

        /// <summary>
        /// The points the entity offers for a snap mode.
        /// </summary>
        protected abstract CadPoint3D[] SubGetOsnapPoints(GraphicController graphicController, OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D worldToDisplayTransformation);

        /// <summary>
        /// The planes the dynamic UCS may take on the entity.
        /// </summary>
        protected abstract bool SubGetDynamicUCSPE(out GetDynamicUCSPEResult dynamicUCSPEResult, CadPlane viewPlane);

        /// <summary>
        /// The subentity paths under a selection marker.
        /// </summary>
        protected abstract FullSubentityPath[] SubGetSubentityPathsAtGsMarker(SubentityType type, GsMarker gsMark, CadPoint3D pickPoint, CadMatrix3D xform);

        /// <summary>
        /// The selection markers of a subentity path.
        /// </summary>
        protected abstract GsMarker[] SubGetGsMarkersAtSubentityPath(FullSubentityPath fullSubentityPath);

        /// <summary>
        /// Transforms subentities.
        /// </summary>
        protected abstract void SubTransformSubentityPathsBy(FullSubentityPath[] fullSubentityPaths, CadMatrix3D xform);

        /// <summary>
        /// The extents of a subentity.
        /// </summary>
        protected abstract DbExtents SubGetSubentityPathGeomExtents(FullSubentityPath fullSubentityPath);

        private GraphicController CreateGraphicController() =>
            new(Application ?? throw new InvalidOperationException("The entity is not open."));

        /// <summary>
        /// Puts the entity on a layer, a hidden one too when allowed.
        /// </summary>
        public void SetLayer(ObjectId layerId, bool doSubEntities, bool allowHiddenLayer) => SetLayer(layerId, doSubEntities);
    }
}
