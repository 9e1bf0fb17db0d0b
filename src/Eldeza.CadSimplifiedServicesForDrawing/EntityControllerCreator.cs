using Eldeza.CadPlatform;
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

    /// <summary>
    /// A controller that holds the host's services of the command's environment: for draws the plug-in runs itself
    /// (a view exported to DWG).
    /// </summary>
    public static EntityController Create(CadEnvironment environment)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, nameof(environment));

        return new(new GraphicController(environment.OpenCadObjectService, environment.DocManager, environment.Mc3DPartsManipulator,
            environment.CadDatabaseProvider, environment.McFlattenService));
    }
}
