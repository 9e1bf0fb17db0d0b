/*
 * Immutable-style detail controller. Reset, WithNewGraphicDetailLevels and UpdateDetailLevel each
 * return a controller, so callers must keep the returned value. The query methods check frustum
 * culling, compare the target level with the current one as an int, pick a precision from the
 * existing set and report the last drawn precision.
 */
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.MeshDecimation;
using System.Collections.Generic;

namespace Eldeza.CadViewEntities;

internal interface IImmutableObjectGraphicDetailsController
{
	IImmutableObjectGraphicDetailsController Reset();

	IImmutableObjectGraphicDetailsController WithNewGraphicDetailLevels(
		GraphicThresholdsCollector graphicThresholdsCollector,
		IReadOnlySet<InstanceId> instancesWithGraphics);

	bool IsObjectInViewport(IFrustumCullingResult filteringResult);

	int CompareTargetAndCurrentDetailLevel(PrecisionRange targetPrecision, bool isVisible);
	
	PrecisionRange SelectPrecisionFromExistingSet(PrecisionRange viewportPrecision);

	IImmutableObjectGraphicDetailsController UpdateDetailLevel(
		PrecisionRange viewportPrecision,
		bool isVisible);
	
	PrecisionRange GetLastDrawnPrecision();
}
