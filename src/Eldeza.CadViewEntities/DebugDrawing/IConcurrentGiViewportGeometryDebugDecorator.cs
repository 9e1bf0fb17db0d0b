/*
 * Wraps viewport geometry, given its viewport, sub-entity traits and view representation,
 * returning geometry of the same interface.
 */
namespace Eldeza.CadViewEntities.DebugDrawing;

internal interface IConcurrentGiViewportGeometryDebugDecorator
{
	IGiViewportGeometry Decorate(
		IGiViewportGeometry viewportGeometry,
		IGiViewport viewport,
		IGiSubEntityTraits subEntityTraits,
		IViewRepresentation viewRepresentation);
}
