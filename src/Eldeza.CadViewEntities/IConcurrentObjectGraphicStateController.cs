/*
 * Mutable state controller: Reset, Configure with thresholds and the set of instances having
 * graphics, UpdateDetailLevel, then read precision and the last-drawn target state with its
 * visibility.
 */
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.MeshDecimation;
using System.Collections.Generic;

namespace Eldeza.CadViewEntities;

public interface IConcurrentObjectGraphicStateController
{
	void Reset();
	
	void Configure(
		GraphicThresholdsCollector graphicThresholdsCollector,
		IReadOnlySet<InstanceId> instancesWithGraphics);

	void UpdateDetailLevel();

	PrecisionRange GetPrecision();
	
	(int LastDrawn, bool LastDrawnVisible) GetInformationAboutTargetState();
}
