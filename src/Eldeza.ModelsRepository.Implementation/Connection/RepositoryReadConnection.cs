/*
 * Implements read queries over a repository connection and its connection data access. Most
 * queries first throw if the object is disposed, then forward to IRepositoryConnectionDataAccess,
 * and some also filter the found object by an ObjectAccessStrategy. The connection is owned, so
 * disposing this object disposes it. Undo and redo state and the interruption flag are read from
 * the connection rather than from the data access.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.Collaboration.VCS;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Scaffolding;

namespace Eldeza.ModelsRepository.Implementation.Connection;

internal class RepositoryReadConnection : Disposable, IRepositoryReadConnection
{
    /// <summary>
    /// Owned connection: it is disposed with this object and is also queried for interruption and
    /// undo/redo state.
    /// </summary>
    protected readonly IRepositoryConnection              Connection;
    /// <summary>
    /// Source of all object lookups, type definitions and family information used below.
    /// </summary>
    protected readonly IRepositoryConnectionDataAccess    ConnectionDataAccess;

    public RepositoryReadConnection(
        IRepositoryConnection              connection,
        IRepositoryConnectionDataAccess    connectionDataAccess)
    {
        // Both arguments are required, and the checks run before any field is assigned.
        Guard.ThrowIf.Argument.IsNull( connectionDataAccess, nameof( connectionDataAccess ) );
        Guard.ThrowIf.Argument.IsNull( connection,           nameof( connection ) );

        Connection           = connection;
        ConnectionDataAccess = connectionDataAccess;
    }

    protected override void FreeManagedResources()
    {
        // Only the connection is disposed here; the data access is left as is.
        Connection.Dispose();
    }

    #region tryget

    public IReadOnlyList<IReadOnlyProduct> GetProducts( ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Any )
    {
        ThrowIfDisposed();

        // Root products are filtered by the strategy and copied into a new list, so the caller
        // gets a snapshot rather than a lazy query.
        return ConnectionDataAccess.GetRootObjects<IReadOnlyProduct>().WithObjectAccess( objectAccessStrategy ).ToList();
    }

    public bool TryGetRepositoryPropertyDescription(
        InstanceId descriptionId,
        [MaybeNullWhen( false )]
        out IReadOnlyRepositoryPropertyDescription repositoryPropertyDescription)
    {
        ThrowIfDisposed();

        return ConnectionDataAccess.TryGetObject( descriptionId, out repositoryPropertyDescription);
    }

    public bool TryGetProduct(
        ModelId            modelId,
        [MaybeNullWhen(false)]
        out IReadOnlyProduct? product,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Any )
    {
        ThrowIfDisposed();

        // Looks the product up as a root object by model id, then checks access. If a product is
        // found but is not accessible under the strategy, the result is false while the out value
        // still holds that product.
        return ConnectionDataAccess.TryGetRootObject( modelId, out product ) &&
               ((IRepositoryObject)product).IsObjectAccessible( objectAccessStrategy );
    }

    public bool TryGetProduct(
        ProductId          productId,
        [MaybeNullWhen(false)]
        out IReadOnlyProduct? product,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Any )
    {
        ThrowIfDisposed();

        // Unlike the model-id overload, the strategy is passed into the lookup itself instead of
        // being checked afterwards.
        return ConnectionDataAccess.TryGetObject( productId.AsUntyped(), out product, objectAccessStrategy );
    }

    public bool TryGetCustomFamilyDescription(
        ModelId modelId,
        [MaybeNullWhen(false)]
        out IReadOnlyCustomFamilyDescription? customFamilyDescription)
    {
        ThrowIfDisposed();

        // Custom family descriptions are root objects found by model id, like products in the
        // first TryGetProduct overload.
        return ConnectionDataAccess.TryGetRootObject( modelId, out customFamilyDescription );
    }

    public bool TryGetProductInstance(
        ProductInstanceId    productInstanceId,
        [MaybeNullWhen(false)]
        out IReadOnlyProductInstance? productInstance)
    {
        ThrowIfDisposed();

        // The typed id is turned into an untyped one, and the out parameter's type supplies the
        // type argument of the generic lookup.
        return ConnectionDataAccess.TryGetObject( productInstanceId.AsUntyped(), out productInstance );
    }

    public bool TryGetProductView(
        ViewId                viewId,
        [MaybeNullWhen(false)]
        out IReadOnlyProductView? productView)
    {
        ThrowIfDisposed();

        return ConnectionDataAccess.TryGetObject( viewId.AsUntyped(), out productView );
    }

    public bool TryGetProductView<T>(
        ViewId                viewId,
        [MaybeNullWhen(false)]
        out T? productView)
        where T : class, IReadOnlyProductView
    {
        ThrowIfDisposed();

        // Same lookup as the non-generic overload, but the caller chooses a more specific view
        // type T.
        return ConnectionDataAccess.TryGetObject( viewId.AsUntyped(), out productView );
    }

    /// <summary>
    /// The three family lookups share the same untyped id lookup and differ only in the object type
    /// requested.
    /// </summary>
    public bool TryGetCustomFamily(
        FamilyId               familyId,
        [MaybeNullWhen(false)]
        out IReadOnlyCustomFamily? customFamily)
    {
        ThrowIfDisposed();

        return ConnectionDataAccess.TryGetObject( familyId.AsUntyped(), out customFamily );
    }

    public bool TryGetFamily(
        FamilyId              familyId,
        [MaybeNullWhen(false)]
        out IReadOnlyFamily? family)
    {
        ThrowIfDisposed();

        return ConnectionDataAccess.TryGetObject( familyId.AsUntyped(), out family );
    }

    public bool TryGetPredefinedFamily(
        FamilyId              familyId,
        [MaybeNullWhen(false)]
        out IReadOnlyPredefinedFamily? predefinedFamily)
    {
        ThrowIfDisposed();

        return ConnectionDataAccess.TryGetObject( familyId.AsUntyped(), out predefinedFamily );
    }

    public bool TryGetProductInstanceComposition(
        InstanceId            instanceId,
        [MaybeNullWhen(false)]
        out IReadOnlyProductInstanceComposition? productInstanceComposition,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Any)
    {
        ThrowIfDisposed();

        // Composition lookups take an InstanceId directly and pass the strategy into the lookup.
        return ConnectionDataAccess.TryGetObject( instanceId, out productInstanceComposition, objectAccessStrategy );
    }

    public bool TryGetFamilyComposition(
        InstanceId instanceId,
        [MaybeNullWhen(false)]
        out IReadOnlyFamilyComposition? familyComposition,
        ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Any)
    {
        ThrowIfDisposed();

        return ConnectionDataAccess.TryGetObject( instanceId, out familyComposition,objectAccessStrategy );
    }

    #endregion

    public ICloningRepositoryReadAccess GetCloningRepositoryReadAccess()
    {
        ThrowIfDisposed();

        // Each call builds a new cloning access over the same data access.
        return new CloningRepositoryReadAccess( ConnectionDataAccess );
    }

    public bool IsAvailableObject( InstanceId objectId )
    {
        ThrowIfDisposed();

        // True only when the object exists and passes the Available strategy; the Any default used
        // by the other lookups does not apply here.
        return ConnectionDataAccess.TryGetObject( objectId, out IReadOnlyRepositoryObject? obj ) &&
               obj.IsObjectAccessible( ObjectAccessStrategy.Available );
    }

    public ITypeDefinition GetTypeDefinition( Type type )
    {
        ThrowIfDisposed();
        // The disposal check comes first, so on a disposed connection it takes precedence over a
        // null type.
        Guard.ThrowIf.Argument.IsNull( type, nameof( type ) );

        return ConnectionDataAccess.TypeDefinitionSchema.GetTypeDefinition( type );
    }

    public ConstantList<ITypeDefinition> GetTypeDefinitions()
    {
        ThrowIfDisposed();

        return ConnectionDataAccess.TypeDefinitionSchema.TypeDefinitions;
    }

    public bool TryGetFamilyOwnerKind( FamilyId familyId, out FamilyOwnerKind familyOwnerKind )
    {
        ThrowIfDisposed();

        return ConnectionDataAccess.TryGetFamilyOwnerKind( familyId, out familyOwnerKind );
    }

    public bool TryGetFamilyOwner( FamilyId familyId, out OneOfReadOnlyFamilyOwners familyOwner )
    {
        ThrowIfDisposed();

        // The data access yields the read-write owner union, and assigning it to the read-only
        // union uses a conversion between the two types.
        if( ConnectionDataAccess.TryGetFamilyOwner( familyId, out OneOfFamilyOwners readWriteFamilyOwner ) )
        {
            familyOwner = readWriteFamilyOwner;
            return true;
        }

        // On failure the out value is the default of the read-only union.
        familyOwner = default;
        return false;
    }

    public FamilyFacadeId GetFamilyFacadeId( FamilyId familyId )
    {
        ThrowIfDisposed();

        return ConnectionDataAccess.GetFacadeId( familyId );
    }

    public bool IsInstanceOf<T>( RepositoryObjectId id ) where T : class, IRepositoryObject
    {
        // Unlike the other queries, there is no disposal check here; only a null id is rejected
        // before delegating.
        Guard.ThrowIf.Argument.IsNull( id, nameof( id ) );

        return ConnectionDataAccess.IsInstanceOf<T>( id );
    }

    public IEnumerable<IFamilyDescription> FamilyDescriptions
    {
        get
        {
            ThrowIfDisposed();

            // Predefined descriptions come first, then custom ones. Concat defers enumerating both
            // until the result is iterated, but the disposal checks of both getters run
            // immediately.
            return ConnectionDataAccess.FamilyFacadeSchema.PredefinedFamilyDescriptions.AsEnumerable()
                                       .Concat<IFamilyDescription>( CustomFamilyDescriptions );
        }
    }

    public IEnumerable<IReadOnlyCustomFamilyDescription> CustomFamilyDescriptions
    {
        get
        {
            ThrowIfDisposed();

            return ConnectionDataAccess.GetRootObjects<IReadOnlyCustomFamilyDescription>();
        }
    }

    /// <summary>
    /// RepositoryTransaction.Apply checks the same two flags before it tries to write.
    /// </summary>
    public bool InterruptionRequired => Connection.HasPendingWriters || Connection.RepositoryToBeClosed;

    /// <summary>
    /// These four properties open a new read access on each call and skip the disposal check.
    /// </summary>
    public bool CanUndo => Connection.ReadAccess().CanUndo;
    public bool CanRedo => Connection.ReadAccess().CanRedo;

    public int UndoStackCount => Connection.ReadAccess().UndoStackCount;
    public int RedoStackCount => Connection.ReadAccess().RedoStackCount;
}
