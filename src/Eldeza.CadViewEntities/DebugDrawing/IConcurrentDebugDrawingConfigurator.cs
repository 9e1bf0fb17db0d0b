/*
 * Settable normal-drawing and bounding-box debug options, plus a read-only request flag.
 */
namespace Eldeza.CadViewEntities.DebugDrawing;

public interface IConcurrentDebugDrawingConfigurator
{
	NormalDrawingSettings NormalDrawingSettings { get; set; }
	bool ShowBoundingBoxes { get; set; }
	bool DebugDrawingRequested { get; }
}
