namespace Eldeza.Api.Model.Graphic;

/// <summary>
/// One shared instance of each family the exchange model keeps for graphics and projects.
/// </summary>
public static class GraphicFamilies
{
    /// <summary>
    /// The family that assigns a product to a project.
    /// </summary>
    public static ProjectGuidDefinition ProjectGuid { get; } = new ProjectGuidDefinition();

    /// <summary>
    /// The family that identifies a graphic product by its mesh.
    /// </summary>
    public static GraphicHashCodeDefinition GraphicHashCode { get; } = new GraphicHashCodeDefinition();
}
