using Eldeza.CadViewEntities;
using GraphicController = Prisarix.CadInterop.Objects.CustomObjects.GraphicController;

namespace Eldeza.CadSimplifiedServicesForDrawing;

/// <summary>
/// Makes the entity controllers that representations draw with outside a host's draw call.
/// </summary>
public static class EntityControllerCreator
{
    /// <summary>
    /// A controller that holds none of the host's services: for draws that only collect geometry.
    /// </summary>
    public static EntityController CreateWithoutCadServices() => new(default(GraphicController));
}
