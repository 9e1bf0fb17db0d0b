using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Mesh;

namespace Eldeza.CadViewDocuments.BoundingBoxProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class StaticGraphicCompressibleBoundingBoxProvider : BoundingBoxProviderForDrawableFamilyDataDefinedByFacade<IStaticGraphicCompressible>
{
    protected override bool TryGetBoundingBox(IStaticGraphicCompressible facade , out Prisarix.Common.ValueObjects.Common.BoundingBox3D boundingBox)
    {
        Guard.ThrowIf.Argument.IsNull(facade , nameof(facade));
        // Boxes the already decompressed mesh, limited by the cutting parameters, in its instance's
        // frame (the graphic has no transformation of its own).
        boundingBox = facade.CompressedMesh.Mesh.BoundingBoxForCutMesh(facade.GetMeshCuttingParameters());
        return true;
    }
}
