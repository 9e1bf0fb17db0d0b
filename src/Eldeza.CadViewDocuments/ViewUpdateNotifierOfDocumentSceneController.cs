using System.Collections.Generic;

using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.ViewReactors;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments
{
    /// <summary>
    /// Handles propagation of wire-up Acad callbacks (docAdded/viewModified) into the <see cref="IDwgViewDocumentSceneController"/> if it already exists
    /// </summary>
    /// <remarks>
    /// It exists so that ACAD doesn't access document scene controller all the time, so there is less chances to query some unloading document
    /// </remarks>
   [CadReactor]
    internal class ViewUpdateNotifierOfDocumentSceneController : IViewReactor<IProjectLifetimeTag>
    {
        private readonly IConcurrentDwgViewDocumentContainer _documentContainer;
        private readonly IConcurrentClipReferenceViewportsChangesPropagator _clipReferenceViewportPropagator;
        private readonly IConcurrentDataCache<ISpaceDwgViewData> _dwgViewDataCache;

        public ViewUpdateNotifierOfDocumentSceneController(IConcurrentDwgViewDocumentContainer documentContainer,
            IConcurrentClipReferenceViewportsChangesPropagator clipReferenceViewportPropagator,
            IConcurrentDataCache<ISpaceDwgViewData> dwgViewDataCache)
        {
            Guard.ThrowIf.Argument.IsNull(documentContainer, nameof(documentContainer));
            Guard.ThrowIf.Argument.IsNull(clipReferenceViewportPropagator, nameof(clipReferenceViewportPropagator));
            Guard.ThrowIf.Argument.IsNull(dwgViewDataCache, nameof(dwgViewDataCache));

            _documentContainer = documentContainer;
            _clipReferenceViewportPropagator = clipReferenceViewportPropagator;
            _dwgViewDataCache = dwgViewDataCache;
        }

        public void ViewUpdated(CadDocumentCookie documentCookie, ViewProps viewProps)
        {
            Guard.ThrowIf.Argument.IsNull(documentCookie, nameof(documentCookie));

            // The document is only looked up and never created here, so callbacks for unknown
            // documents are ignored.
            if (!_documentContainer.TryGetDocument(((CadDatabaseReadonlyCookie) documentCookie.Database).Id, out var document))
                return; // during ProjectUnload, ACAD may provide callbacks once again

            var viewId = document.ViewId;

            // A view without cached data is built with a null scale, which the viewport builder
            // has to accept.
            PositiveScalar? dwgScale = _dwgViewDataCache.TryGetCachedData(viewId.AsUntyped(), out var spaceDwgView)
                ? spaceDwgView.GetDwgScaleOrDefault()
                : null;

            var graphicsController = document.SceneGraphicsController;
            var viewportController = graphicsController.ProvideDetailsController(viewProps.ViewPortId);

            // An invalid corner measure ends the call after the details controller has been
            // obtained, so neither the viewport controller nor the clip reference views receive
            // this update.
            if (!viewProps.VpLowerLeft.IsValidMeasure() || !viewProps.VpUpperRight.IsValidMeasure())
                return;

            var viewport = CadViewportBuilder.Build(viewProps, dwgScale);

            // Detail settings are expressed in the view's content space through the projection
            // matrix of the cached view data. When the view data was not cached, spaceDwgView is
            // the default value at this point.
            viewportController.Update(viewport.Geometry.ForContent(spaceDwgView.GetProjectionTransformationMatrix()));

            // Clipped reference views take their detail settings from the viewport that was just
            // applied, so propagation follows the local update.
            _clipReferenceViewportPropagator.RequestPropagationToSourceViewports(viewId, viewport);
        }

        public void ViewsSetChanged(CadDocumentCookie documentCookie, IReadOnlySet<nuint> actualViewIds)
        {
            Guard.ThrowIf.Argument.IsNull(actualViewIds, nameof(actualViewIds));
            Guard.ThrowIf.Argument.IsNull(documentCookie, nameof(documentCookie));
            if (!_documentContainer.TryGetDocument(((CadDatabaseReadonlyCookie) documentCookie.Database).Id, out var document))
            {
                // This is not a real error. In case of referenced drawings the first call to notify about
                // deletion of the viewport arrives after the entire document is closed and 
                // therefore it is logically correct for the viewport removal event handler to close its current context.
                return;
            }
            // Tracked views are reset to exactly the host's current set, so views missing from
            // actualViewIds stop being tracked.
            document.SceneGraphicsController.ResetTrackedViews(actualViewIds);

            // Pruning uses the same id set so the propagator holds no viewports that the scene
            // controller has dropped.
            _clipReferenceViewportPropagator.PruneViewports(document.ViewId, actualViewIds);
        }
    }
}
