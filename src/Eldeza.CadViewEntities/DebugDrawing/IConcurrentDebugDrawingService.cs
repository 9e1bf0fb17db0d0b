/*
 * Reports whether debug drawing is requested, and wraps a viewport draw for one view
 * representation.
 */
namespace Eldeza.CadViewEntities.DebugDrawing;

public interface IConcurrentDebugDrawingService
{
	bool DebugDrawingRequested { get; }

	IGiViewportDraw GetDebugDrawingViewportDraw(
		IGiViewportDraw viewportDraw,
		IViewRepresentation viewRepresentation);
}
