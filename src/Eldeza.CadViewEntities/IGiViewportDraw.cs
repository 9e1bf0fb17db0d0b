/*
 * Groups accessors for a viewport draw's geometry, viewport and sub-entity traits.
 */
namespace Eldeza.CadViewEntities;

public interface IGiViewportDraw
{
	public IGiViewportGeometry ViewportGeometry();

	public IGiViewport Viewport();
	public IGiSubEntityTraits SubEntityTraits();
}
