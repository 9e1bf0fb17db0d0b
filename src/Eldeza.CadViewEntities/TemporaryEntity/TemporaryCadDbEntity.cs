/*
 * Base class for CAD database entities that only display a temporary view representation. World
 * drawing is handed to the mediator once both it and the database provider are set. Until then,
 * and after an erase, the entity draws nothing but still returns true. The other overrides only
 * assert the read or write state and return an empty array, null, false or nothing. All of them
 * except CopyFrom are sealed, so derived types cannot change this. Derived types must set both
 * protected properties, and setting them passes the write assertion.
 */
using Eldeza.Infrastructure.Model;
using Prisarix.CadInterop.CustomGrip;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.CadViewEntities.TemporaryEntity
{
    using GraphicController = Prisarix.CadInterop.Objects.CustomObjects.GraphicController;
    using ICustomGripData = Prisarix.CadInterop.CustomGrip.ICustomGripData;
    using IGiViewportDraw = Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw;
    using IGiWorldDraw = Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw;

    public abstract class TemporaryCadDbEntity<TRepresentation> : CadDbEntityBase where TRepresentation : class, ITemporaryViewRepresentation
    {
        /// <summary>
        /// Null until a derived type sets DatabaseProvider, and cleared again when the entity is
        /// erased.
        /// </summary>
        private PredefinedDatabaseProvider _databaseProvider;
        /// <summary>
        /// The mediator that holds the representation to draw; SubWorldDraw skips drawing while it
        /// is null.
        /// </summary>
        private ITemporaryViewRepresentationMediator<TRepresentation> _viewRepresentationMediator;
        protected TemporaryCadDbEntity(ICadContext context) : base(context)
        {
            ThrowIf.Argument.IsNull(context, "context");
        }
        protected ITemporaryViewRepresentationMediator<TRepresentation> ViewRepresentationMediator
        {
            get
            {
                // Outside access goes through the read and write assertions, whereas SubWorldDraw
                // reads the backing fields directly after its own read assertion.
                AssertReadEnabled();
                return _viewRepresentationMediator;
            }
            set
            {
                AssertWriteEnabled();
                _viewRepresentationMediator = value;
            }
        }
        protected PredefinedDatabaseProvider DatabaseProvider
        {
            get
            {
                AssertReadEnabled();
                return _databaseProvider;
            }
            set
            {
                AssertWriteEnabled();
                _databaseProvider = value;
            }
        }
        protected sealed override bool SubWorldDraw(IGiWorldDraw giWorldDraw, GraphicController graphicController)
        {
            ThrowIf.Argument.IsNull(giWorldDraw, "giWorldDraw");
            AssertReadEnabled();
            // A missing provider or mediator leaves nothing to draw; true is returned on both
            // paths, so the gap is not reported as a failure.
            if (_databaseProvider is null || _viewRepresentationMediator == null)
                return true;
            // The provider is passed on each draw rather than stored in the mediator, so replacing
            // DatabaseProvider takes effect on the next draw.
            _viewRepresentationMediator.SubWorldDraw(_databaseProvider, giWorldDraw, graphicController);
            return true;
        }
        protected sealed override bool PreErase(bool erasing)
        {
            AssertReadEnabled();
            return true;
        }
        protected sealed override void SubErase(bool erasing)
        {
            AssertWriteEnabled();
            // Only an erase (erasing true) clears both references, through the properties and so
            // under the write assertion. An unerase (erasing false) restores nothing, so the
            // entity draws nothing until they are set again.
            if (erasing)
            {
                ViewRepresentationMediator = null;
                DatabaseProvider = null;
            }
        }
        /// <summary>
        /// Nothing is cached as graphic parts, so invalidation is never requested and the
        /// invalidate hook does nothing beyond its assertion.
        /// </summary>
        protected sealed override bool DoNeedInvalidateGraphicParts()
        {
            AssertReadEnabled();
            return false;
        }
        protected sealed override void InvalidateGraphicParts(GraphicController graphicController)
        {
            AssertWriteEnabled();
        }
        protected sealed override DrawableAttributes SubSetAttributes()
        {
            AssertReadEnabled();
            // The entity reports the kFakeObject attribute, which matches the
            // EntityDrawKind.FakeObject the mediator passes when it wraps the draw context.
            return DrawableAttributes.kFakeObject;
        }
        protected sealed override void SubSetSelectionMarkersToWorld(IGsMarkerController gsMarkerController)
        {
            AssertReadEnabled();
        }
        /// <summary>
        /// All graphics come from SubWorldDraw; no view-dependent drawing and no selection markers
        /// are produced.
        /// </summary>
        protected sealed override void SubViewportDraw(IGiViewportDraw giViewportDraw, ViewProps viewProps, GraphicController graphicController)
        {
            AssertReadEnabled();
        }
        protected sealed override void SubSetSelectionMarkersToViewport(IGsMarkerController gsMarkerController)
        {
            AssertReadEnabled();
        }
        /// <summary>
        /// None of the four filer methods reads or writes a field, so neither the mediator nor the
        /// provider is saved or restored through a filer.
        /// </summary>
        protected sealed override void DwgInFields(IDbFiler filer)
        {
            AssertWriteEnabled();
        }
        protected sealed override void DwgOutFields(IDbFiler filer)
        {
            AssertReadEnabled();
        }
        protected sealed override void DxfInFields(IDbFiler filer)
        {
            AssertWriteEnabled();
        }
        protected sealed override void DxfOutFields(IDbFiler filer)
        {
            AssertReadEnabled();
        }
        /// <summary>
        /// CopyFrom alone is not sealed, so derived types may copy their own data; this base copies
        /// neither reference.
        /// </summary>
        protected override void CopyFrom(ICadDbObject obj)
        {
            AssertWriteEnabled();
        }
        /// <summary>
        /// Transforms are ignored, so transforming the entity does not change what the
        /// representation draws.
        /// </summary>
        protected sealed override void SubTransformBy(CadMatrix3D viewXform)
        {
            AssertWriteEnabled();
        }
        /// <summary>
        /// Grip, osnap and subentity queries get empty arrays, while both extent queries return
        /// null.
        /// </summary>
        protected sealed override CadPoint3D[] SubGetGripPoints(GraphicController graphicController)
        {
            AssertReadEnabled();
            return Array.Empty<CadPoint3D>();
        }
        protected sealed override ICustomGripData[] SubGetCustomGripPoints(GraphicController graphicController, double viewUnitSize, int gripSize, CadVector3D viewDirection, int bitFlags)
        {
            AssertReadEnabled();
            return Array.Empty<ICustomGripData>();
        }
        protected sealed override void SubMoveGripPointsAt(GraphicController graphicController, ICustomGripData[] gripAppData, CadVector3D offset, int bitFlags)
        {
            AssertWriteEnabled();
        }
        protected sealed override void SubMoveGripPointsAt(int[] indices, CadVector3D offset)
        {
            AssertWriteEnabled();
        }
        /// <summary>
        /// Null here means the entity reports no geometric bounds.
        /// </summary>
        protected sealed override DbExtents SubGetGeomExtents(GraphicController graphicController)
        {
            AssertReadEnabled();
            return null;
        }
        protected sealed override CadPoint3D[] SubGetOsnapPoints(GraphicController graphicController, OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform)
        {
            AssertReadEnabled();
            return Array.Empty<CadPoint3D>();
        }
        /// <summary>
        /// The out result is set to its default and false is returned, so no dynamic UCS is
        /// offered.
        /// </summary>
        protected sealed override bool SubGetDynamicUCSPE(out GetDynamicUCSPEResult dynamicUCSPEResult, CadPlane viewPlane)
        {
            AssertReadEnabled();
            dynamicUCSPEResult = default;
            return false;
        }
        protected sealed override FullSubentityPath[] SubGetSubentityPathsAtGsMarker(SubentityType type, GsMarker gsMark, CadPoint3D pickPoint, CadMatrix3D xform)
        {
            AssertReadEnabled();
            return Array.Empty<FullSubentityPath>();
        }
        protected sealed override GsMarker[] SubGetGsMarkersAtSubentityPath(FullSubentityPath fullSubentityPath)
        {
            AssertReadEnabled();
            return Array.Empty<GsMarker>();
        }
        protected sealed override void SubTransformSubentityPathsBy(FullSubentityPath[] fullSubentityPaths, CadMatrix3D xform)
        {
            AssertWriteEnabled();
        }
        protected sealed override DbExtents SubGetSubentityPathGeomExtents(FullSubentityPath fullSubentityPath)
        {
            AssertReadEnabled();
            return null;
        }
        protected sealed override void DragStatus(GraphicController graphicController, EntityDragStatus entityDragStatus)
        {
            AssertReadEnabled();
        }
        /// <summary>
        /// Layer changes pass the write assertion but are not recorded.
        /// </summary>
        protected sealed override void OnSetLayer(string layerName, bool doSubEntities, bool allowHiddenLayer)
        {
            AssertWriteEnabled();
        }
    }
}
