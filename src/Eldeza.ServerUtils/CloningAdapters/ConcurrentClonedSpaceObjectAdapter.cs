/*
 * Routes each cloning operation to the strategy registered for the data type of the cloned object.
 * The constructor builds a read-only dictionary keyed by each strategy's DataTypeId. Every method
 * then reads the object's data type id, looks up the strategy and forwards all arguments
 * unchanged. The product instance strategy in this document reports the schema's product instance
 * id, so clones of that type reach it.
 */
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ServerUtils.CloningAdapters
{
    /// <summary>
    /// Built once per project lifetime scope from every registered strategy.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentClonedSpaceObjectAdapter : IConcurrentClonedSpaceObjectAdapter
    {
        /// <summary>
        /// Filled once in the constructor and only read afterwards, so all calls in a project scope
        /// share the same routing.
        /// </summary>
        private readonly ConstantDictionary<DataTypeId, IConcurrentClonedSpaceObjectAdapterStrategy> _cloningStrategies;

        public ConcurrentClonedSpaceObjectAdapter(
                IReadOnlyList<IConcurrentClonedSpaceObjectAdapterStrategy> cloningStrategies)
        {
            Guard.ThrowIf.Argument.IsNull(cloningStrategies, nameof(cloningStrategies));
            // Strategies are looked up by the DataTypeId each one reports, so every strategy must
            // report a distinct id.
            _cloningStrategies = cloningStrategies.ToConstantDictionary(strategy => strategy.DataTypeId);
        }

        public void AddClonedObjectToModel(IReadWriteRepositoryObject clonedObject, IProduct destinationProduct, IProductView destinationView)
        {
            Guard.ThrowIf.Argument.IsNull(clonedObject, nameof(clonedObject));

            // No fallback exists here for an id without a strategy. The outcome is whatever the
            // dictionary indexer does.
            _cloningStrategies[clonedObject.GetDataTypeId()].AddClonedObjectToModel(clonedObject, destinationProduct, destinationView);
        }

        public void TransformClonedObject(IRepositoryReadAccess readAccess, ICloneMap cloneMap, ClonePair clonePair, TransformationMatrix transformBy)
        {
            Guard.ThrowIf.Argument.IsNull(clonePair, nameof(clonePair));

            // The cloned object, not the source, selects the strategy.
            _cloningStrategies[clonePair.ClonedObject.GetDataTypeId()].TransformClonedObject(readAccess, cloneMap, clonePair, transformBy);
        }

        public void ModifyClonedObject(IReadWriteRepositoryObject clonedObject, IProduct destinationProduct)
        {
            Guard.ThrowIf.Argument.IsNull(clonedObject, nameof(clonedObject));

            _cloningStrategies[clonedObject.GetDataTypeId()].ModifyClonedObject(clonedObject, destinationProduct);
        }
    }
}
