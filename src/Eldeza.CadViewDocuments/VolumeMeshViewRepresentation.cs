/*
 * Plugs plain static graphics into the volume mesh base class. Its GetMesh builds the mesh from
 * the graphic's vertices and faces.
 */
using Eldeza.EventBroker;
using Eldeza.Mesh;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadViewDocuments;

internal sealed class VolumeMeshViewRepresentation : VolumeMeshViewRepresentationBase<IStaticGraphic>
{
    internal VolumeMeshViewRepresentation( IConcurrentEventPublisher eventPublisher,
      IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IStaticGraphic>> meshDataModel,
      IDataCacheEntry<ISpaceDwgViewData> dwgViewData ) : base( eventPublisher, meshDataModel, dwgViewData )
    {
        Guard.ThrowIf.Argument.IsNull( eventPublisher, nameof( eventPublisher ) );
        Guard.ThrowIf.Argument.IsNull( meshDataModel, nameof( meshDataModel ) );
        Guard.ThrowIf.Argument.IsNull( dwgViewData, nameof( dwgViewData ) );
    }

    protected override Eldeza.Mesh.Mesh GetMesh( IStaticGraphic graphic )
    {
        Guard.ThrowIf.Argument.IsNull( graphic, nameof( graphic ) );
        // A new Mesh is constructed on every call from the graphic's vertex and face data. The
        // compressible variant instead returns a mesh it already stores.
        return new Eldeza.Mesh.Mesh( graphic.Vertices, graphic.Faces );
    }
}
