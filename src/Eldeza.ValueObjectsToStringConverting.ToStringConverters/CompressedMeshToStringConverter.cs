/*
 * Formats a CompressedMesh as a localized text with a face count and a vertex count read from its
 * inner Mesh.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Localization;
using Eldeza.Mesh.Resources;
using Eldeza.MeshCompression;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CompressedMeshToStringConverter : ToStringConverter<CompressedMesh>
{
    protected override string ConvertInner(CompressedMesh mesh)
    {
        Guard.ThrowIf.Argument.IsNull(mesh);
        // Faces.Count is divided by three with integer division, so 12 entries give 4 faces and 13
        // also give 4.
        return Strings.MeshValue(mesh.Mesh.Faces.Count / 3, mesh.Mesh.Vertices.Count);
    }
}
