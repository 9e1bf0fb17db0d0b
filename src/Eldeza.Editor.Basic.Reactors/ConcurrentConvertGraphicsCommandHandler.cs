/*
 * Converts every space mesh in the repository into a new global product that carries a compressed
 * static graphic and a space graphic model, all inside one repository transaction. Field ids are
 * resolved once in the constructor and compared against each mesh property to decide where it
 * goes. Vertices and faces are collected and compressed into one mesh. Color is copied, name is
 * dropped, transformation moves to the graphic model, and any other field is copied to the static
 * graphic, but only at instance level. Values are copied to the new product, to its new instance
 * and to that instance in every context where the source product appears, and only then is the
 * mesh family removed.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events;
using Eldeza.MeshCompression;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

using Resources = Eldeza.ModelsRepository.BasicData.Resources.Strings;


namespace Eldeza.Editor.Basic.Reactors;

/// <summary>Handles request: "Switch object to new graphical representation".</summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentConvertGraphicsCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, ConvertGraphicsCommand>
{
    // Repository used to retrieve and modify data
    private readonly IConcurrentRepository _repository;

    /// <summary>
    /// Supplies the instance contexts of a product, so that per-context mesh values reach the
    /// matching new product instance.
    /// </summary>
    private readonly IConcurrentBackwardReferenceProvider _backwardReferenceProvider;


    // Fields of details of mesh and static graphic objects

    private readonly DataValueFieldId _meshFieldId;
    /// <summary>
    /// Source-side mesh fields, compared by equality against each property's data field id to route
    /// it.
    /// </summary>
    private readonly DataValueFieldId _verticesFieldId;
    private readonly DataValueFieldId _facesFieldId;
    private readonly DataValueFieldId _colorFieldId;
    private readonly DataValueFieldId _nameFieldId;

    /// <summary>
    /// The mesh's transformation field is mapped onto the graphic model's transformation field
    /// instead of being copied under its own id.
    /// </summary>
    private readonly DataValueFieldId _spaceMeshTransformationFieldId;
    private readonly DataValueFieldId _spaceModelTransformationFieldId;


    #region constructors

    /// <summary>Initializes new instance of the  <see cref="ConcurrentConvertGraphicsCommandHandler" />.</summary>
    /// <param name="repository">Repository used to retrieve and modify data.</param>
    public ConcurrentConvertGraphicsCommandHandler(IConcurrentRepository repository,
        IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
        IConcurrentBackwardReferenceProvider backwardReferenceProvider)
    {
        Guard.ThrowIf.Argument.IsNull(backwardReferenceProvider, nameof(backwardReferenceProvider));
        Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider, nameof(familyFacadeFieldIdProvider));
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        _repository = repository;
        _backwardReferenceProvider = backwardReferenceProvider;

        // Each id comes from a member expression on a predefined facade, so every routing decision
        // below depends on these ids matching the fields on the actual families.
        _verticesFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<ISpaceMesh, IReadOnlyList<Position3D>>(g => g.Vertices);
        _facesFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<ISpaceMesh, IReadOnlyList<Int32>>(g => g.Faces);
        _colorFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<ISpaceMesh, Color>(g => g.Color);
        _nameFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<ISpaceMesh, String>(g => g.Name);

        _spaceMeshTransformationFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<ISpaceMesh, TransformationMatrix>(g => g.Transformation);

        _meshFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<IStaticGraphicCompressible, CompressedMesh>(g => g.CompressedMesh);

        _spaceModelTransformationFieldId = familyFacadeFieldIdProvider.FromPredefinedFacade<ISpaceGraphicModel, TransformationMatrix>(g => g.Transformation);
    }
    #endregion

    #region IConcurrentCommandHandler<NoOutput, ConvertGraphicsCommand>

    /// <inheritdoc />
    public Boolean TryHandle(ConvertGraphicsCommand input, out EmptyOutput output)
    {
        output = default;
        // The command's only result is the transaction's success flag; output carries no data.
        return _repository.TryExecuteTransaction(HandleTransaction, TransactionDescription.SwitchFromOldToNewGraphics);

        // Handles command
        void HandleTransaction(RepositoryWriteAccess access)
        {
            // Every product is visited; a product without space meshes yields nothing in
            // ConvertMeshesInProduct.
            foreach (IProduct product in access.GetProducts().ToReadOnly())
            {
                ConvertMeshesInProduct(product, access);
            }
        }
    }
    #endregion

    #region auxiliary methods

    // Converts space meshes of the product into the static graphics and space graphic model
    private void ConvertMeshesInProduct(IProduct product, RepositoryWriteAccess access)
    {
        // Each mesh family gets its own new product, so a product holding two meshes receives two
        // instances of two new products.
        foreach (ProductPredefinedFamily<ISpaceMesh> mesh in product.GetPredefinedFamilies<ISpaceMesh>())
        {
            // Create product for static graphics object

            IProduct newProduct = access.NewNamedProduct(Resources.Graphics, ProductKind.Global);
            newProduct.AddFamilyOrThrow<IStaticGraphicCompressible>();
            newProduct.AddFamilyOrThrow<ISpaceGraphicModel>();

            // The instance is created inside the source product, taking the mesh's place there. It
            // must exist before instance values are copied into it.
            IProductInstance productInstance = product.NewProductInstance(newProduct);
            CopyMeshPropertyValuesToProduct(mesh, newProduct);
            CopyMeshPropertyValuesToProductInstance(mesh, productInstance);

            // AppendToTop(context) addresses the same mesh and the same new instance as seen
            // within that context, so context-specific values are copied pairwise.
            foreach (InstanceContextId context in _backwardReferenceProvider.GetAllContextsOfProduct(product.AsReadOnly(), access.ReadAccess))
            {
                IPredefinedFamily sourceMeshInstance = access.GetPredefinedFamily(mesh.Id.AppendToTop(context));
                IProductInstance destinationProductInstance = access.GetProductInstance(productInstance.Id.AppendToTop(context));

                CopyMeshPropertyValuesToProductInstance(sourceMeshInstance.AsPredefined<ISpaceMesh>(), destinationProductInstance);
            }

            // Removal comes last because every copy above, including the per-context ones, reads
            // the mesh's properties.
            RepositoryObjectId id = mesh.Id.DataObjectId;

            // Remove mesh

            product.TryRemoveFamily(id);
        }
    }

    // Copies property values to new family
    private static void Copy(IReadOnlyPropertyInstance copyFrom, IPredefinedFamily copyToInstance, DataValueFieldId id)
    {
        // The destination field id can differ from the source's field, as with the transformation.
        // Lock state is copied before the value.
        IPropertyInstance newProp = copyToInstance.GetProperty(id);

        copyFrom.TryCopyLockState(newProp);
        copyFrom.TryCopyValue(newProp);
    }

    /// <summary>
    /// At product level, only vertices, faces and color reach the static graphic; instance-only
    /// fields are skipped.
    /// </summary>
    private void CopyMeshPropertyValuesToProduct(ProductPredefinedFamily<ISpaceMesh> sourceMesh, IProduct destinationProduct)
    {
        ProductPredefinedFamily<IStaticGraphicCompressible> destinationStaticGraphic = destinationProduct.GetPredefinedFamilyOrThrow<IStaticGraphicCompressible>();
        ProductPredefinedFamily<ISpaceGraphicModel> destinationGraphicModel = destinationProduct.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>();

        CopyMeshPropertyInstanceValues(sourceMesh, destinationStaticGraphic, destinationGraphicModel, copyProductInstanceProperties: false);
    }

    /// <summary>
    /// Used both for the new instance and for each context instance, with instance-level fields
    /// included.
    /// </summary>
    private void CopyMeshPropertyValuesToProductInstance<TSpaceMeshFamily>(TSpaceMeshFamily sourceMesh, IProductInstance destinationProductInstance)
        where TSpaceMeshFamily : IPredefinedFamily<ISpaceMesh>
    {
        ProductInstancePredefinedFamily<IStaticGraphicCompressible> destinationStaticGraphic = destinationProductInstance.GetPredefinedFamilyOrThrow<IStaticGraphicCompressible>();
        ProductInstancePredefinedFamily<ISpaceGraphicModel> destinationGraphicModel = destinationProductInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>();

        CopyMeshPropertyInstanceValues(sourceMesh, destinationStaticGraphic, destinationGraphicModel, copyProductInstanceProperties: true);
    }

    // Copies property values from TSpaceMeshFamily to destination
    private void CopyMeshPropertyInstanceValues<TSpaceMeshFamily, TStaticGraphicCompressibleFamily, TSpaceGraphicModelFamily>(TSpaceMeshFamily sourceMesh,
        TStaticGraphicCompressibleFamily destinationStaticGraphic,
        TSpaceGraphicModelFamily destinationGraphicModel,
        Boolean copyProductInstanceProperties)
        where TSpaceMeshFamily : IPredefinedFamily<ISpaceMesh>
        where TStaticGraphicCompressibleFamily : IPredefinedFamily<IStaticGraphicCompressible>
        where TSpaceGraphicModelFamily : IPredefinedFamily<ISpaceGraphicModel>
    {
        IPredefinedFamily destinationStaticGraphicObject = destinationStaticGraphic.AsRepositoryObject();
        IPredefinedFamily destinationGraphicModelObject = destinationGraphicModel.AsRepositoryObject();

        IReadOnlyPropertyInstance<IReadOnlyList<Position3D>> vertices = null;
        IReadOnlyPropertyInstance<IReadOnlyList<Int32>> faces = null;

        // HandleProductProperties returns true when it has consumed a property. Only unconsumed
        // ones go on to instance handling, and only when copyProductInstanceProperties is set.
        foreach (IPropertyInstance property in sourceMesh.AsRepositoryObject().GetProperties())
        {
            if (!HandleProductProperties(property.ToReadOnly(), destinationStaticGraphicObject, ref vertices, ref faces))
            {
                if (copyProductInstanceProperties)
                {
                    HandleProductInstanceProperties(property.ToReadOnly(), destinationStaticGraphicObject, destinationGraphicModelObject);
                }
            }
        }

        // A mesh lacking either field throws here, aborting the conversion inside the transaction.
        Guard.ThrowIf.Variable.IsNull(vertices, nameof(vertices));
        Guard.ThrowIf.Variable.IsNull(faces, nameof(faces));

        HandleMeshProperty(destinationStaticGraphicObject, vertices, faces);
    }

    // Sets static graphics mesh from given vertices/faces properties
    private void HandleMeshProperty(IPredefinedFamily staticGraphic, IReadOnlyPropertyInstance<IReadOnlyList<Position3D>> vertices, IReadOnlyPropertyInstance<IReadOnlyList<Int32>> faces)
    {
        IPropertyInstanceValue<IReadOnlyList<Position3D>> verticesValue = vertices.AsProperty<IReadOnlyList<Position3D>>().Evaluate();
        IPropertyInstanceValue<IReadOnlyList<Int32>> facesValue = faces.AsProperty<IReadOnlyList<Int32>>().Evaluate();

        // Compression needs plain values, so only NotSpecified or Fixed evaluation states pass;
        // any other state throws.
        Guard.ThrowIf.Precondition.Failed(verticesValue.EvaluationState == PropertyEvaluationState.NotSpecified || verticesValue.EvaluationState == PropertyEvaluationState.Fixed,
            "vertices property is not constant");

        Guard.ThrowIf.Precondition.Failed(facesValue.EvaluationState == PropertyEvaluationState.NotSpecified || facesValue.EvaluationState == PropertyEvaluationState.Fixed,
            "faces property is not constant");

        IPropertyInstance<CompressedMesh> meshProperty = staticGraphic.GetProperty(_meshFieldId).AsProperty<CompressedMesh>();

        // Passes true when either source is unlocked. With locked vertices and unlocked faces,
        // true is passed.
        meshProperty.TrySetLockState(vertices.IsUnlocked || faces.IsUnlocked);
        // Both lists are read from the evaluated values and compressed into the single mesh field.
        meshProperty.TrySetValue(MeshCompressor.ToCompressedMesh(verticesValue.Value.ToReadOnly(), facesValue.Value.ToReadOnly()));
    }

    private void HandleProductInstanceProperties(IReadOnlyPropertyInstance property, IPredefinedFamily staticGraphic, IPredefinedFamily graphicModel)
    {
        DataValueFieldId field = property.FieldId.DataFieldId;

        // The mesh's transformation goes to the graphic model under its own field id, not to the
        // static graphic.
        if (field == _spaceMeshTransformationFieldId)
        {
            Copy(property, graphicModel, _spaceModelTransformationFieldId);
        }
        else
        {
            // Any other field is copied under the same field id, so the static graphic must expose
            // it or GetProperty decides the outcome.
            Copy(property, staticGraphic, field);
        }
    }

    private Boolean HandleProductProperties(IReadOnlyPropertyInstance property, IPredefinedFamily staticGraphic,
        ref IReadOnlyPropertyInstance<IReadOnlyList<Position3D>> vertices,
        ref IReadOnlyPropertyInstance<IReadOnlyList<Int32>> faces)
    {
        DataValueFieldId field = property.FieldId.DataFieldId;

        // Vertices and faces are only captured here; HandleMeshProperty later combines them into
        // one compressed mesh.
        if (field == _verticesFieldId)
        {
            vertices = property.AsProperty<IReadOnlyList<Position3D>>();

            return true;
        }

        if (field == _facesFieldId)
        {
            faces = property.AsProperty<IReadOnlyList<Int32>>();

            return true;
        }

        // Name is consumed without copying, so the new product keeps the name it was created with.
        if (field == _nameFieldId)
        {
            return true;
        }

        // Color is copied at every level, since it is handled before the instance-only branch.
        if (field == _colorFieldId)
        {
            Copy(property, staticGraphic, field);

            return true;
        }

        // False hands the property to HandleProductInstanceProperties when instance copying is on.
        return false;
    }
    #endregion
}
