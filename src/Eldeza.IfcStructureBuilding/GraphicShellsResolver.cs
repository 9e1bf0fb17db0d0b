using Eldeza.IfcStructureBuilding.IfcObjectInfo;
using Eldeza.MeshCompression;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.IfcStructureBuilding;

/// <summary>
/// Functions for resolving graphic shells data of IFC components and instances.
/// </summary>
internal static class GraphicShellsResolver
{
    /// <summary>
    /// Resolves complete graphic shells of an IFC component.
    /// </summary>
    /// <param name="component">Information on the IFC component.</param>
    public static IfcGraphicShells ResolveComponentShells (IfcComponentInfo component)
    {
        Guard.ThrowIf.Argument.IsNull (component);

        int shellCount = 0;

        foreach (IfcInstanceInfo instance in component.Instances) {
            // The component gets as many shells as the instance with the most shells, for example
            // 3 when instances have 1, 3 and 2.
            shellCount = Math.Max (shellCount, instance.GraphicShells.Count);
        }

        ConstantList<IfcGraphicShell>.Builder builder = ConstantList.CreateBuilder<IfcGraphicShell> (shellCount);

        for (int shellIndex = 0; shellIndex < shellCount; shellIndex++) {
            builder.Add (ResolveComponentShell (component, shellIndex));
        }
        return new (builder.MoveToConstant ());
    }

    /// <summary>
    /// Resolves full graphic shells of an IFC instance.
    /// </summary>
    /// <param name="component">Complete IFC component shells.</param>
    /// <param name="instance">IFC instance data.</param>
    public static IfcGraphicShells ResolveInstanceShells (IfcComponent component, IfcInstanceInfo instance)
    {
        Guard.ThrowIf.Argument.IsNull (component);
        Guard.ThrowIf.Argument.IsNull (instance);

        IfcGraphicShells componentShells = component.GraphicShells;
        ConstantList<IfcGraphicShell>.Builder builder = ConstantList.CreateBuilder<IfcGraphicShell> (componentShells.Count);

        for (int shellIndex = 0; shellIndex < componentShells.Count; shellIndex++) {
            // A shell the instance lacks is taken as the empty shell, so its unlocked parts get an
            // empty mesh, a default color and the identity transformation instead of null.
            builder.Add (ResolveInstanceShell (componentShells[shellIndex], FindShell (instance.GraphicShells, shellIndex) ?? EmptyGraphicShell));
        }
        return new (builder.MoveToConstant ());
    }

    /// <summary>
    /// Resolves a complete shell of an IFC component.
    /// </summary>
    /// <param name="component">Information on the IFC component.</param>
    /// <param name="shellIndex">Index of the shell to resolve.</param>
    private static IfcGraphicShell ResolveComponentShell (IfcComponentInfo component, int shellIndex)
    {
        // Meshes are compared by their bytes, while color and transformation use the default
        // comparison.
        MultipleInstancePropertyValue<CompressedMesh> meshValues = new (CompressedMeshComparer);
        MultipleInstancePropertyValue<CommonValueObjects.Color> colorValues = default;
        MultipleInstancePropertyValue<TransformationMatrix> transformationValues = default;

        // Instances with fewer shells contribute null to every part of this shell.
        foreach (IfcInstanceInfo instance in component.Instances) {
            IfcGraphicShellInfo? instanceShell = FindShell (instance.GraphicShells, shellIndex);
            meshValues.Add (instanceShell?.Mesh);
            colorValues.Add (instanceShell?.Color);
            transformationValues.Add (instanceShell?.Transformation);
        }
        // No component value is given and every part may be unlocked, so instance values alone
        // decide each part.
        ComponentPropertyValue<CompressedMesh> mesh = meshValues.ResolveComponentValue (null, true);
        ComponentPropertyValue<CommonValueObjects.Color> color = colorValues.ResolveComponentValue (null, true);
        ComponentPropertyValue<TransformationMatrix> transformation = transformationValues.ResolveComponentValue (null, true);
        return new (mesh.Value, color.Value, transformation.Value, mesh.IsUnlocked, color.IsUnlocked, transformation.IsUnlocked);
    }

    /// <summary>
    /// Resolves a full shell of an IFC instance.
    /// </summary>
    /// <param name="componentShell">Corresponding shell of the parent IFC component.</param>
    /// <param name="instanceShell">Information on the shell of the IFC instance.</param>
    private static IfcGraphicShell ResolveInstanceShell (IfcGraphicShell componentShell, IfcGraphicShellInfo instanceShell)
    {
        // An instance shell holds only the parts that are unlocked on the component and never
        // marks any part as unlocked itself.
        return new IfcGraphicShell (
            componentShell.IsMeshUnlocked ? instanceShell.Mesh : null,
            componentShell.IsColorUnlocked ? instanceShell.Color : null,
            componentShell.IsTransformationUnlocked ? instanceShell.Transformation : null,
            false,
            false,
            false);
    }

    private static IfcGraphicShellInfo? FindShell (ConstantList<IfcGraphicShellInfo> shells, int shellIndex)
    {
        // Indexes past the end yield null; negative indexes are not handled here.
        if (shellIndex >= shells.Count) {
            return null;
        }
        return shells[shellIndex];
    }

    #region Backing fields

    private static readonly IEqualityComparer<CompressedMesh> CompressedMeshComparer = new CompressedMeshByteEqualityComparer ();
    private static readonly IfcGraphicShellInfo EmptyGraphicShell =
        new (MeshCompressor.ToCompressedMesh (Mesh.Mesh.Empty), new (), TransformationMatrix.Identity);

    #endregion
}
