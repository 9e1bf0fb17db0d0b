/*
 * Serializes a scene together with its viewport into a destination stream.
 */
using System.IO;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.ValueObjects.Geometry.Projection;

namespace Eldeza.CadExportToDwg.Commands.SceneDump
{
	internal interface IConcurrentSceneSerializer
	{
		void Serialize(Scene scene, SceneViewport viewport, Stream destination);
	}
}
