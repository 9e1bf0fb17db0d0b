/*
 * Writes a scene and its viewport out, and returns whether the write succeeded.
 */
using Eldeza.CadPlatform;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.ValueObjects.Geometry.Projection;

namespace Eldeza.CadExportToDwg.Commands.SceneDump
{
	internal interface IConcurrentDumpViewportSceneFileWriter
	{
		bool Write(Scene scene, SceneViewport viewport);
	}
}
