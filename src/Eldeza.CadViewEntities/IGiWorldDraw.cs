/*
 * World draw access to geometry and traits, plus multiline text, block table records read through
 * an open-object service, and parametric parts chosen by Guid.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewEntities;

public interface IGiWorldDraw
{
	IGiWorldGeometry Geometry();
	IGiSubEntityTraits SubEntityTraits();

	void DrawMText(IMText textCookie);
	bool TryDrawBlockTableRecord(OpenCadObjectService openCadObjectService, ObjectId blockTableRecordId);
	void DrawParametricGraphic(EntityController entityController, System.Guid partId);
}
