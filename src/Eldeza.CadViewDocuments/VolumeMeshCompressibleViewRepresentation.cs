/*
 * Plugs compressible static graphics into the volume mesh base class by answering GetMesh with the
 * mesh held inside the graphic's compressed form.
 */
using Eldeza.EventBroker;
using Eldeza.Mesh;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadViewDocuments;

internal sealed class VolumeMeshCompressibleViewRepresentation : VolumeMeshViewRepresentationBase<IStaticGraphicCompressible>
{
    internal VolumeMeshCompressibleViewRepresentation( IConcurrentEventPublisher eventPublisher,
      IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IStaticGraphicCompressible>> meshDataModel,
      IDataCacheEntry<ISpaceDwgViewData> dwgViewData ) : base( eventPublisher, meshDataModel, dwgViewData )
    {
        Guard.ThrowIf.Argument.IsNull( eventPublisher, nameof( eventPublisher ) );
        Guard.ThrowIf.Argument.IsNull( meshDataModel, nameof( meshDataModel ) );
        Guard.ThrowIf.Argument.IsNull( dwgViewData, nameof( dwgViewData ) );
    }

    protected override Eldeza.Mesh.Mesh GetMesh( IStaticGraphicCompressible graphic )
    {
        Guard.ThrowIf.Argument.IsNull( graphic, nameof( graphic ) );
        // The stored mesh in CompressedMesh is returned as is, not rebuilt. The plain static
        // graphic, by contrast, assembles a new Mesh from its vertices and faces.
        return graphic.CompressedMesh.Mesh;
    }
}
