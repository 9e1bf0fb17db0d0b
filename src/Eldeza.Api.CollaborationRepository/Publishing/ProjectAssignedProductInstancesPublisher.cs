/*
 * Publishes the product instances nested under existing exchange products, then assigns every
 * published instance to the model's project. Instance creation is delegated to the nested
 * instances publisher, which uses the products publication and the instance match. This class only
 * sets the project assignment property afterwards. The returned map is the one the nested
 * publisher produced, after the project values have been set on its instances.
 */
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Matching;
using Eldeza.Api.CollaborationRepository.Resources;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;

namespace Eldeza.Api.CollaborationRepository.Publishing
{
    internal sealed class ProjectAssignedProductInstancesPublisher : IProjectAssignedProductInstancesPublisher
    {
        private readonly NestedInstancesPublisher _nestedInstancesPublisher;

        public ProjectAssignedProductInstancesPublisher(NestedInstancesPublisher nestedInstancesPublisher)
        {
            ThrowIf.Argument.IsNull(nestedInstancesPublisher, nameof(nestedInstancesPublisher));
            _nestedInstancesPublisher = nestedInstancesPublisher;
        }

        public ConstantDictionary<IReadOnlyExchangeProductInstance, IProductInstance> Publish(
            RepositoryWriteAccess access,
            ExchangeModelStructure modelStructure,
            ProductsPublication productsPublication,
            ProductInstancesMatch matchedInstances,
            OperationDiagnosticLog operationDiagnosticLog)
        {
            ThrowIf.Argument.IsNull(modelStructure, nameof(modelStructure));
            ThrowIf.Argument.IsNull(productsPublication, nameof(productsPublication));
            ThrowIf.Argument.IsNull(matchedInstances, nameof(matchedInstances));
            ThrowIf.Argument.IsNull(operationDiagnosticLog, nameof(operationDiagnosticLog));

            // Only ExistingProducts are passed, so instances of new exchange products are not
            // published by this class.
            var publishedInstances = _nestedInstancesPublisher.Publish(access, modelStructure.ExistingProducts.AsEnumerable(),
                productsPublication, matchedInstances, operationDiagnosticLog);

            foreach (var (_, productInstance) in publishedInstances)
            {
                AssignProject(productInstance, modelStructure.ProjectId, operationDiagnosticLog);
            }

            return publishedInstances;
        }

        private static void AssignProject(
            IProductInstance productInstance,
            Guid projectId,
            OperationDiagnosticLog operationDiagnosticLog)
        {
            // An instance without the project assignment property gets an error logged and is left
            // unchanged. The loop in Publish still continues with the remaining instances.
            var propertyInstance = PropertyLookup.Find(productInstance, ProjectAssignment.FieldId);
            if (propertyInstance is null)
            {
                operationDiagnosticLog.Report(Resources.Diagnostics.PropertyNotFound(ProjectAssignment.FieldId),
                    OutputLevel.Error);
                return;
            }

            // The write is skipped when the evaluated value already equals the project id.
            // Guid.Equals(object) is true only for a boxed Guid with the same value, so a null or
            // differently typed value leads to a write.
            if (projectId.Equals(propertyInstance.ToReadOnly().Evaluate().Value))
            {
                return;
            }

            propertyInstance.SetUntypedValue(projectId);
        }
    }
}
