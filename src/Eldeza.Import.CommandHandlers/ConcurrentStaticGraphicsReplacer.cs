/*
 * Converts a product's static graphic from separate vertex and face lists to a compressed mesh.
 * ReplaceMeshAndColor only overwrites mesh and color on a family that is already compressible.
 * ReplaceStaticWithStaticCompressible writes the new mesh into the old static family, adds a
 * compressible family, copies the properties across for the product and for each context that
 * refers to it, and then removes the old family. CopyPropertyInstanceValues does the copy for one
 * family: it packs the vertices and faces properties into one compressed mesh property and copies
 * every other property by data field id.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.Mesh;
using Eldeza.MeshCompression;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Import.CommandHandlers;

[InstancePerMatchingLifetimeScope( typeof( IProjectLifetimeTag ) )]
internal sealed class ConcurrentStaticGraphicsReplacer : IConcurrentStaticGraphicsReplacer
{
    private readonly IConcurrentBackwardReferenceProvider _backwardReferenceProvider;
    /// <summary>
    /// These three field ids are resolved once in the constructor. CopyPropertyInstanceValues
    /// compares them with each property's data field id to tell the mesh properties apart from
    /// ordinary ones.
    /// </summary>
    private readonly DataValueFieldId _oldVerticesId;
    private readonly DataValueFieldId _oldFacesId;
    private readonly DataValueFieldId _newMeshId;

    public ConcurrentStaticGraphicsReplacer( IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider, IConcurrentBackwardReferenceProvider backwardReferenceProvider )
    {
        Guard.ThrowIf.Argument.IsNull( backwardReferenceProvider );
        Guard.ThrowIf.Argument.IsNull( familyFacadeFieldIdProvider );

        _backwardReferenceProvider = backwardReferenceProvider;
        _oldVerticesId = familyFacadeFieldIdProvider.FromPredefinedFacade<IStaticGraphic, IReadOnlyList<Position3D>>( m => m.Vertices );
        _oldFacesId = familyFacadeFieldIdProvider.FromPredefinedFacade<IStaticGraphic, IReadOnlyList<int>>( m => m.Faces );
        _newMeshId = familyFacadeFieldIdProvider.FromPredefinedFacade<IStaticGraphicCompressible, CompressedMesh>( m => m.CompressedMesh );
    }

    public void ReplaceMeshAndColor( ProductPredefinedFamily<IStaticGraphicCompressible> graphics, Mesh.Mesh mesh, Color color )
    {
        Guard.ThrowIf.Argument.IsNull( color );
        Guard.ThrowIf.Argument.IsNull( mesh );

        // The mesh is compressed on every call and stored together with the color on the same
        // editable facade.
        graphics
        .EditableFacade()
        .SetProperty( m => m.CompressedMesh, MeshCompressor.ToCompressedMesh( mesh ) )
        .SetProperty( m => m.Color, color );
    }

    public void ReplaceStaticWithStaticCompressible( RepositoryWriteAccess access, IProduct product, Mesh.Mesh mesh, Color color )
    {
        Guard.ThrowIf.Argument.IsNull( color );
        Guard.ThrowIf.Argument.IsNull( mesh );
        Guard.ThrowIf.Argument.IsNull( product );

        // Throws if the product has no static graphic family; the next line throws if a
        // compressible family cannot be added.
        var staticGraphicsFamily = product.GetPredefinedFamilyOrThrow<IStaticGraphic>();
        var staticGraphicsCompressibleFamily = product.AddFamilyOrThrow<IStaticGraphicCompressible>();

        // The new mesh is written to the old family first, so the copy below carries it into the
        // compressed mesh property in place of the previous vertices and faces.
        staticGraphicsFamily
            .EditableFacade()
            .SetProperty( m => m.Vertices, mesh.Vertices )
            .SetProperty( m => m.Faces, mesh.Faces )
            .SetProperty( m => m.Color, color );

        CopyPropertyInstanceValues( staticGraphicsFamily, staticGraphicsCompressibleFamily );

        // Contexts that reference this product can hold their own values for the family, so each
        // one is copied separately after the product itself.
        var contexts = _backwardReferenceProvider.GetAllContextsOfProduct( product.AsReadOnly(), access.ReadAccess, ObjectAccessStrategy.Available );

        foreach ( var context in contexts )
        {
            // AppendToTop combines the family id with the context to reach that context's view of
            // the family. The old family must still exist at this point, which is why its removal
            // comes last.
            var staticGraphicsPredefinedFamily = access
                .GetPredefinedFamily( staticGraphicsFamily.Id.AppendToTop( context ) )
                .AsPredefined<IStaticGraphic>();

            var staticGraphicsCompressiblePredefinedFamily = access
                .GetPredefinedFamily( staticGraphicsCompressibleFamily.Id.AppendToTop( context ) )
                .AsPredefined<IStaticGraphicCompressible>();

            CopyPropertyInstanceValues( staticGraphicsPredefinedFamily, staticGraphicsCompressiblePredefinedFamily );
        }
        // The result of TryRemoveFamily is not checked.
        product.TryRemoveFamily( staticGraphicsFamily );
    }

    private void CopyPropertyInstanceValues<TStaticGraphicFamily, TStaticGraphicCompressibleFamily>( TStaticGraphicFamily staticGraphics, TStaticGraphicCompressibleFamily staticGraphicsCompressible )
        where TStaticGraphicFamily : IPredefinedFamily<IStaticGraphic>
        where TStaticGraphicCompressibleFamily : IPredefinedFamily<IStaticGraphicCompressible>
    {
        var sourceProperties = staticGraphics.AsRepositoryObject().GetProperties();
        IPropertyInstance<IReadOnlyList<Position3D>>? vertices = null;
        IPropertyInstance<IReadOnlyList<int>>? faces = null;

        foreach ( IPropertyInstance property in sourceProperties )
        {
            var dataFieldId = property.FieldId.DataFieldId;

            // Vertices and faces are held back instead of being copied, because the compressible
            // family stores them as one compressed mesh.
            if ( dataFieldId == _oldVerticesId )
            {
                vertices = property.AsProperty<IReadOnlyList<Position3D>>();
                continue;
            }

            if ( dataFieldId == _oldFacesId )
            {
                faces = property.AsProperty<IReadOnlyList<int>>();
                continue;
            }

            // Every other property is looked up on the destination by the same data field id, and
            // its lock state is copied before its value.
            var destination = staticGraphicsCompressible
                .AsRepositoryObject()
                .GetProperty( dataFieldId );

            PropertyInstanceCopier.TryCopyLockState( property.ToReadOnly(), destination );
            PropertyInstanceCopier.TryCopyValue( property.ToReadOnly(), destination );
        }

        // Both mesh properties must have been found in the source. If either is missing, the
        // method throws before anything is written to the compressed mesh.
        Guard.ThrowIf.Variable.IsNull( vertices );
        Guard.ThrowIf.Variable.IsNull( faces );

        var evaluatedVertices = vertices.Evaluate();
        var evaluatedFaces = faces.Evaluate();

        // Only constant (own or inherited) or erroneous-expression values are accepted; an expression that
        // evaluates normally cannot be frozen into a compressed mesh and fails the precondition.
        Guard.ThrowIf.Precondition.Failed( evaluatedVertices.EvaluationState is PropertyEvaluationState.Constant or PropertyEvaluationState.ConstantInherit or PropertyEvaluationState.CalculationError, "vertices property is not constant" );
        Guard.ThrowIf.Precondition.Failed( evaluatedFaces.EvaluationState is PropertyEvaluationState.Constant or PropertyEvaluationState.ConstantInherit or PropertyEvaluationState.CalculationError, "faces property is not constant" );

        var destinationCompressedMesh = staticGraphicsCompressible.AsRepositoryObject().GetProperty( _newMeshId ).AsProperty<CompressedMesh>();
        // The compressed mesh is unlocked if either source property was unlocked. For example, a
        // locked vertices property with unlocked faces gives an unlocked compressed mesh.
        PropertyInstanceCopier.TrySetLockState( destinationCompressedMesh, vertices.IsUnlocked || faces.IsUnlocked );
        PropertyInstanceCopier.TrySetValue( destinationCompressedMesh, MeshCompressor.ToCompressedMesh( new Mesh.Mesh( evaluatedVertices.Value, evaluatedFaces.Value ) ) );
    }
}
