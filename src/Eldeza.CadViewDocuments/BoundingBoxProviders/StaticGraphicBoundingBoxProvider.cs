using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Mesh;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadViewDocuments.BoundingBoxProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class StaticGraphicBoundingBoxProvider : BoundingBoxProviderForDrawableFamilyDataDefinedByFacade<IStaticGraphic>
{
    protected override bool TryGetBoundingBox(IStaticGraphic facade , out Prisarix.Common.ValueObjects.Common.BoundingBox3D boundingBox)
    {
        Guard.ThrowIf.Argument.IsNull(facade , nameof(facade));
        // A mesh is built from the facade's vertices and faces on each call, so nothing is cached
        // between calls.
        var graphicMesh = new Eldeza.Mesh.Mesh(facade.Vertices , facade.Faces);
        // Only the part of the mesh kept by the facade's cutting parameters is boxed; the graphic
        // lies in its instance's frame (it has no transformation of its own).
        boundingBox = graphicMesh.BoundingBoxForCutMesh(facade.GetMeshCuttingParameters());
        return true;
    }
}
