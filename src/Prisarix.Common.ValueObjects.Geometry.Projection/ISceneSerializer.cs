using System.IO;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// Writes a scene with the viewport it was taken in to a stream.
/// </summary>
public interface ISceneSerializer
{
    /// <summary>
    /// Writes the scene and its viewport to <paramref name="destination"/>; the stream stays open, the caller owns it.
    /// </summary>
    void Serialize(Scene scene, SceneViewport viewport, Stream destination);
}
