using Eldeza.CadViewEntities;

namespace Eldeza.CadViewDocuments.Projection.GraphicPartsCollector;

/// <summary>
/// The world geometry that collects a projection's meshes instead of drawing them.
/// </summary>
internal interface IProjectionGiWorldGeometry : IGiWorldGeometry;
