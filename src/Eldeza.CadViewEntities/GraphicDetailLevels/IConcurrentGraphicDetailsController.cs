/*
 * Single entry point that passes new viewport geometry to this controller.
 */
namespace Eldeza.CadViewEntities.GraphicDetailLevels;

public interface IConcurrentGraphicDetailsController
{
	void Update(ViewportGeometry geometry);
}
