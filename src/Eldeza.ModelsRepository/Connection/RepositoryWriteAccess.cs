/*
 * Gives write-side access to a repository connection. A readonly struct holds the connection data
 * access, used for creating and fetching mutable objects, and a separate read access that supplies
 * the interruption flag and seeds cloning access. Most lookups convert a typed id with AsUntyped
 * and forward it to the connection's TryGetObject, while the Get variants turn a miss into an
 * InvalidOperationException. Rollback and Cleanup go to the connection's write access, and
 * rollback failures are wrapped in RollbackException so they can be caught as one type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.Connection
{
    /// <summary>
    /// Because this is a readonly struct, every copy holds the same two references and so works on
    /// the same connection. A default instance bypasses the constructor and holds null references.
    /// </summary>
    [PublicAPI]
    public readonly struct RepositoryWriteAccess :
        IRepositoryAccess,
        IRepositoryRollbackAccess,
        IRepositoryCleanupAccess,
        IRepositoryAccessInterruptionState
    {
        /// <summary>
        /// This field is the source of every object creation, lookup, rollback and cleanup in the
        /// struct. ReadAccess is used only for the interruption flag and for building cloning
        /// access.
        /// </summary>
        private readonly IRepositoryConnectionDataAccess _connectionDataAccess;

        [OutputInterface]
        public RepositoryWriteAccess(IRepositoryConnectionDataAccess connectionDataAccess, IRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            _connectionDataAccess = connectionDataAccess;
            
            ReadAccess = readAccess;
        }
        
        #region Common

        public IRepositoryReadAccess ReadAccess { get; }
        
        public void Rollback()
        {
            // Any exception from the rollback, whatever its type, is rethrown as a
            // RollbackException with the original as its inner exception and an empty message.
            // Callers catch one type and read the cause from InnerException.
            try
            {
                _connectionDataAccess.WriteAccess().Rollback();
            }
            catch (Exception exception)
            {
                throw new RollbackException(exception);
            }
        }

        /// <summary>
        /// Unlike Rollback, exceptions from cleanup propagate unwrapped.
        /// </summary>
        public void Cleanup() => _connectionDataAccess.WriteAccess().Cleanup();

        public bool TryGetDataTypeId(
            InstanceId instanceId,
            [NotNullWhen(true)] out DataTypeId? dataTypeId)
        {
            // The object is fetched as IReadWriteRepositoryObject, and the data descriptor of its
            // object reflection supplies the type id.
            if (!_connectionDataAccess.TryGetObject(instanceId, out IReadWriteRepositoryObject? instance))
            {
                // On a miss, the out value is the nullable default, null, and false is returned.
                dataTypeId = default;
                return false;
            }

            dataTypeId = instance.GetObjectReflection().DataDescriptor.DataTypeId;
            return true;
        }

        #endregion

        #region Family

        /// <summary>
        /// Creates the description as a new root object and fills in its name, option type and
        /// facade id before returning it. The facade id is built from a fresh Guid issued by the
        /// connection's write access, so each call produces its own facade id even when the names
        /// are equal.
        /// </summary>
        public ICustomFamilyDescription NewCustomFamilyDescription(string familyName, CustomOptionType type = CustomOptionType.FromUser)
        {
            Guard.ThrowIf.Argument.IsNull(familyName, nameof(familyName));

            var desc = _connectionDataAccess.NewRootObject<ICustomFamilyDescription>();

            desc.Name = familyName;
            desc.OptionType = type;
            desc.FacadeId = new FamilyFacadeId(_connectionDataAccess.WriteAccess().NewGuid());
            
            return desc;
        }

        #endregion

        #region Product

        public IProduct NewProduct() => _connectionDataAccess.NewRootObject<IProduct>();

        public IProduct NewProduct(IReadOnlyRepositoryRootObject sampleRootObject)
        {
            // The null check runs before the connection is asked to create anything.
            Guard.ThrowIf.Argument.IsNull(sampleRootObject, nameof(sampleRootObject));

            return _connectionDataAccess.NewRootObject<IProduct>(sampleRootObject);
        }

        /// <summary>
        /// Filters all root products by the access strategy and copies them into a list, so the
        /// list's membership stays fixed even if the repository changes afterwards.
        /// </summary>
        public IReadOnlyList<IProduct> GetProducts(ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
        {
            return _connectionDataAccess
                .GetRootObjects<IProduct>()
                .WithObjectAccess(objectAccessStrategy)
                .ToList();
        }

        /// <summary>
        /// Looks the product up as a root object by its model id, then requires it to be accessible
        /// under the strategy through its IDeprecatable side, and both conditions must hold for
        /// true. The ProductId overload instead passes the strategy into TryGetObject itself.
        /// </summary>
        public bool TryGetProduct(ModelId modelId, [NotNullWhen(true)] out IProduct? product, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
            => _connectionDataAccess.TryGetRootObject<IProduct>(modelId, out product) && ((IDeprecatable)product).IsObjectAccessible(objectAccessStrategy);

        public bool TryGetProduct(ProductId productId, [NotNullWhen(true)] out IProduct? product, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
            => _connectionDataAccess.TryGetObject(productId.AsUntyped(), out product, objectAccessStrategy);

        #endregion

        #region View

        public bool TryGetProductView<T>(ViewId viewId, [NotNullWhen(true)] out T? view)
            where T : class, IProductView
            => _connectionDataAccess.TryGetObject(viewId.AsUntyped(), out view);

        public bool TryGetProductView(ViewId viewId, [NotNullWhen(true)] out IProductView? view)
            => _connectionDataAccess.TryGetObject(viewId.AsUntyped(), out view);

        #endregion

        #region ProductInstance

        public bool TryGetProductInstance(ProductInstanceId productInstanceId, [NotNullWhen(true)] out IProductInstance? productInstance)
            => _connectionDataAccess.TryGetObject(productInstanceId.AsUntyped(), out productInstance);

        #endregion

        #region ProductInstanceComposition

        public bool TryGetProductInstanceComposition(InstanceId instanceId, [NotNullWhen(true)] out IProductInstanceComposition? productInstanceComposition, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
            => _connectionDataAccess.TryGetObject(instanceId, out productInstanceComposition, objectAccessStrategy);

        #endregion

        #region FamilyComposition

        public bool TryGetFamilyComposition(InstanceId instanceId, [NotNullWhen(true)] out IFamilyComposition? familyComposition, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
            => _connectionDataAccess.TryGetObject(instanceId, out familyComposition, objectAccessStrategy);

        #endregion

        #region PredefinedFamily

        public bool TryGetPredefinedFamily(FamilyId familyId, [NotNullWhen(true)] out IPredefinedFamily? family)
            => _connectionDataAccess.TryGetObject(familyId.AsUntyped(), out family);
        
        #endregion

        #region CustomFamily
        
        public bool TryGetCustomFamily(FamilyId familyId, [NotNullWhen(true)] out ICustomFamily? family) => _connectionDataAccess.TryGetObject(familyId.AsUntyped(), out family);

        #endregion


        /// <summary>
        /// Throws InvalidOperationException directly, whereas GetProductView uses the guard's throw
        /// helper; both report a missing object with the same exception type.
        /// </summary>
        public IProductInstance GetProductInstance(ProductInstanceId productInstanceId)
        {
            if (!_connectionDataAccess.TryGetObject(productInstanceId.AsUntyped(), out IProductInstance? productInstance))
                throw new InvalidOperationException($"Product instance {productInstanceId} not found");
            return productInstance;
        }

        /// <summary>
        /// Both GetProduct overloads reuse the matching TryGetProduct, so the strategy filter
        /// behaves exactly as it does in the Try forms.
        /// </summary>
        public IProduct GetProduct(ModelId modelId, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
        {
            if (!TryGetProduct(modelId, out var product, objectAccessStrategy))
                throw new InvalidOperationException($"Product {modelId} not found.");
            return product;
        }

        public IProduct GetProduct(ProductId productId, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Available)
        {
            if (!TryGetProduct(productId, out var product, objectAccessStrategy))
                throw new InvalidOperationException($"Product {productId} not found.");
            return product;
        }
        
        public IPredefinedFamily GetPredefinedFamily(FamilyId familyId)
        {
            if (!_connectionDataAccess.TryGetObject(familyId.AsUntyped(), out IPredefinedFamily? family))
                throw new InvalidOperationException($"The family instance {familyId} could not be retrieved.");
            return family;
        }

        public IProductView GetProductView(ViewId viewId)
        {
            if (!TryGetProductView(viewId, out var result))
                Guard.ThrowHelper.ThrowInvalidOperationException($"View with viewId: {viewId} was not found!");
            return result;
        }

        public bool TryGetRepositoryPropertyDescription(InstanceId descriptionId, [NotNullWhen(true)] out IRepositoryPropertyDescription? repositoryPropertyDescription)
            => _connectionDataAccess.TryGetObject(descriptionId, out repositoryPropertyDescription);

        public bool TryGetFamily(FamilyId familyId, [NotNullWhen(true)] out IFamily? family)
            => _connectionDataAccess.TryGetObject(familyId.AsUntyped(), out family);

        public bool TryGetCustomFamilyDescription(InstanceId instanceId, [NotNullWhen(true)] out ICustomFamilyDescription? customFamilyDescription)
           => _connectionDataAccess.TryGetObject(instanceId, out customFamilyDescription);
        
        public bool TryGetFamilyOwnerKind(FamilyId familyId, out FamilyOwnerKind familyOwnerKind)
           => _connectionDataAccess.TryGetFamilyOwnerKind(familyId, out familyOwnerKind);
        
        public bool TryGetFamilyOwner(FamilyId familyId, out OneOfFamilyOwners familyOwner)
           => _connectionDataAccess.TryGetFamilyOwner(familyId, out familyOwner);

        /// <summary>
        /// Creates a new CloningRepositoryAccess over the same connection and read access on every
        /// call; nothing is cached in the struct.
        /// </summary>
        public ICloningRepositoryAccess GetCloningRepositoryAccess()
            => new CloningRepositoryAccess(_connectionDataAccess, ReadAccess);

        /// <summary>
        /// Reports the read access's flag, so a write session counts as interrupted exactly when
        /// its read access does.
        /// </summary>
        public bool InterruptionRequired => ReadAccess.InterruptionRequired;
    }
    
    /// <summary>
    /// Raised by RepositoryWriteAccess.Rollback. The message is empty and the cause is carried
    /// entirely in InnerException.
    /// </summary>
    [PublicAPI]
    [Serializable]
    public sealed class RollbackException : Exception
    {
        [Localizable(false)]
        public RollbackException(Exception innerException) : base(string.Empty, innerException)
        {
        }
    }
}
