/*
 * Builds a debug version of a viewport draw when the shared configurator asks for debug drawing.
 * Callers read DebugDrawingRequested first and only then call GetDebugDrawingViewportDraw. That
 * method passes the draw's geometry through every injected decorator in list order. It returns a
 * wrapper that exposes the decorated geometry and forwards viewport and sub-entity traits to the
 * original draw.
 */
using Eldeza.CadPlatform;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadViewEntities.DebugDrawing
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal class ConcurrentDebugDrawingService : IConcurrentDebugDrawingService
    {
        private readonly IConcurrentDebugDrawingConfigurator _debugDrawingConfigurator;
        /// <summary>
        /// Applied in list order, and each decorator receives the geometry returned by the one
        /// before it, so reordering the list changes what later decorators see.
        /// </summary>
        private readonly IReadOnlyList<IConcurrentGiViewportGeometryDebugDecorator> _viewportDrawDebugDecorators;

        public ConcurrentDebugDrawingService(
            IReadOnlyList<IConcurrentGiViewportGeometryDebugDecorator> giViewportDrawDebugDecorators,
            IConcurrentDebugDrawingConfigurator debugDrawingConfigurator)
        {
            Guard.ThrowIf.Argument.IsNull(debugDrawingConfigurator);

            Guard.ThrowIf.Argument.IsNull(giViewportDrawDebugDecorators);

            _viewportDrawDebugDecorators = giViewportDrawDebugDecorators;

            _debugDrawingConfigurator = debugDrawingConfigurator;
        }

        public bool DebugDrawingRequested
        {
            get
            {
                return _debugDrawingConfigurator.DebugDrawingRequested;
            }
        }

        public IGiViewportDraw GetDebugDrawingViewportDraw(IGiViewportDraw viewportDraw, IViewRepresentation viewRepresentation)
        {
            Guard.ThrowIf.Argument.IsNull(viewportDraw);
            Guard.ThrowIf.Argument.IsNull(viewRepresentation);

            // Throws when neither bounding boxes nor normals are enabled, so callers must check
            // DebugDrawingRequested before calling.
            Guard.ThrowIf.Invariant.Failed(
                DebugDrawingRequested,
                message: nameof(GetDebugDrawingViewportDraw) + " should not be called if debug drawing is not requested");

            var viewportGeometry = viewportDraw.ViewportGeometry();

            // With an empty decorator list the loop is skipped and the wrapper returns the
            // original geometry unchanged. Viewport and traits are read from the original draw
            // again on each iteration.
            foreach (var decorator in _viewportDrawDebugDecorators.ToReadOnly())
            {
                viewportGeometry = decorator.Decorate(
                    viewportGeometry,
                    viewportDraw.Viewport(),
                    viewportDraw.SubEntityTraits(),
                    viewRepresentation);
            }

            return new GiDebugDrawingViewportDraw(viewportDraw, viewportGeometry);
        }

        /// <summary>
        /// Replaces only the geometry. Viewport and sub-entity traits always come from the wrapped
        /// draw, so they match what the original draw reports.
        /// </summary>
        private sealed class GiDebugDrawingViewportDraw : IGiViewportDraw
        {
            private readonly IGiViewportDraw _viewportDraw;
            private readonly IGiViewportGeometry _viewportGeometry;

            public GiDebugDrawingViewportDraw(IGiViewportDraw viewportDraw, IGiViewportGeometry viewportGeometry)
            {
                Guard.ThrowIf.Argument.IsNull(viewportDraw);
                Guard.ThrowIf.Argument.IsNull(viewportGeometry);

                _viewportDraw = viewportDraw;
                _viewportGeometry = viewportGeometry;
            }

            public IGiViewportGeometry ViewportGeometry()
            {
                return _viewportGeometry;
            }

            public IGiViewport Viewport()
            {
                return _viewportDraw.Viewport();
            }

            public IGiSubEntityTraits SubEntityTraits()
            {
                return _viewportDraw.SubEntityTraits();
            }
        }
    }
}
