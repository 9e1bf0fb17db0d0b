/*
 * Puts a cloned product instance into a destination product and corrects its placement
 * transformation according to how its source's transformation depended on other objects. For each
 * clone pair, a provider looks at the source's dependent transformation property and the clone map
 * and chooses one of three outcomes. The clone can keep its dependent value, or get a constant
 * matrix equal to the applied transform times the source's matrix. It can also first have the
 * dependent value cleared, with a warning published, and then get that constant. One instance is
 * shared per project lifetime scope.
 */
using Eldeza.EventBroker;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.Notification;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ServerUtils.CloningPostprocessing;
using Eldeza.ServerUtils.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.CloningAdapters
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentClonedProductInstanceAdapterStrategy : IConcurrentClonedSpaceObjectAdapterStrategy
    {
        private readonly IConcurrentProductInstanceTransformer _productInstanceTransformer;
        private readonly IConcurrentWayToModifyClonedTransformationProvider _wayToModifyClonedTransformationProvider;
        private readonly IConcurrentEventPublisher _eventPublisher;

        public ConcurrentClonedProductInstanceAdapterStrategy(
                IConcurrentRepositoryDataSchema dataSchema,
                IConcurrentProductInstanceTransformer productInstanceTransformer,
                IConcurrentWayToModifyClonedTransformationProvider wayToModifyClonedTransformationProvider,
                IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(productInstanceTransformer, nameof(productInstanceTransformer));
            Guard.ThrowIf.Argument.IsNull(dataSchema, nameof(dataSchema));
            Guard.ThrowIf.Argument.IsNull(wayToModifyClonedTransformationProvider, nameof(wayToModifyClonedTransformationProvider));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            // DataTypeId is read once at construction from the schema's product-instance data,
            // which ties this strategy to product instances.
            DataTypeId = dataSchema.GetProductInstanceData().DataTypeId;
            _productInstanceTransformer = productInstanceTransformer;
            _wayToModifyClonedTransformationProvider = wayToModifyClonedTransformationProvider;
            _eventPublisher = eventPublisher;
        }

        public DataTypeId DataTypeId { get; }

        public void AddClonedObjectToModel(IReadWriteRepositoryObject clonedObject, IProduct destinationProduct, IProductView? destinationView)
        {
            Guard.ThrowIf.Argument.IsNull(destinationProduct, nameof(destinationProduct));
            Guard.ThrowIf.Argument.IsNull(clonedObject, nameof(clonedObject));

            // The cast throws if the repository object is not an IProductInstance.
            var clonedInstance = (IProductInstance)clonedObject;

            destinationProduct.AddClonedProductInstance(clonedInstance);
        }

        public void TransformClonedObject(IRepositoryReadAccess readAccess, ICloneMap cloneMap, ClonePair clonePair, TransformationMatrix transformBy)
        {
            Guard.ThrowIf.Argument.IsNull(transformBy, nameof(transformBy));
            Guard.ThrowIf.Argument.IsNull(clonePair, nameof(clonePair));
            Guard.ThrowIf.Argument.IsNull(cloneMap, nameof(cloneMap));

            TransformClonedObject(cloneMap, clonePair, transformBy);
        }

        public void ModifyClonedObject(IReadWriteRepositoryObject clonedObject, IProduct destinationProduct)
        {
        }


        /// <summary>
        /// Callers have already null-checked the clone map, pair and transform, so this overload
        /// does not check them again.
        /// </summary>
        private void TransformClonedObject(
                ICloneMap cloneMap,
                ClonePair clonePair,
                TransformationMatrix transformBy)
        {
            // The source is read as read-only and the clone as writable, and the transformation
            // property is taken from the source, not the clone.
            var cloneSource = (IReadOnlyProductInstance)clonePair.SourceObject;
            var clonedObject = (IProductInstance)clonePair.ClonedObject;
            var dependentTransformationProperty = _productInstanceTransformer.GetTransformationProperty(cloneSource);

            // Any value the provider returns other than the three handled cases raises
            // ArgumentOutOfRangeException.
            switch (_wayToModifyClonedTransformationProvider.Provide(dependentTransformationProperty, cloneMap))
            {
                // Keeping the dependent value returns early, so transformBy is not applied to the
                // clone at all.
                case WayToModifyClonedProperty.KeepDependentValue:
                    return;
                case WayToModifyClonedProperty.SetConstant:
                    SetConstantTransformation(cloneSource, clonedObject, transformBy);
                    break;
                case WayToModifyClonedProperty.ClearDependentValueAndSetConstant:
                    // The clear has to run before SetConstantTransformation so that the constant
                    // matrix replaces the dependency instead of living alongside it.
                    ClearTransformationAndSendWarning(clonedObject);
                    SetConstantTransformation(cloneSource, clonedObject, transformBy);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("wayToModifyTransformation", "Unexpected way to modify transformation");
            }
        }

        private void ClearTransformationAndSendWarning(
                IProductInstance clonedObject)
        {
            // The instance name goes into the message before the transformation is cleared, and
            // the warning is published before the clear runs.
            var message = Strings.ProductInstanceDependentTransformationWasResetAndSetToConstantValue(clonedObject.GetProductInstanceName());
            _eventPublisher.PublishNotification(message, NotificationLevel.Warning);

            _productInstanceTransformer.ClearTransformationMatrix(clonedObject);
        }

        private void SetConstantTransformation(
                IReadOnlyProductInstance cloneSource,
                IProductInstance clonedObject,
                TransformationMatrix transformBy)
        {
            // The base matrix comes from the source instance, so the clone's own current
            // transformation plays no part in the result.
            var originTransformation = _productInstanceTransformer.GetTransformationMatrix(cloneSource);
            // The applied transform is the left operand of the product, composed onto the source's
            // original matrix.
            var resultedTransformation = transformBy * originTransformation;

            _productInstanceTransformer.SetTransformationMatrix(clonedObject, resultedTransformation);
        }
    }
}
