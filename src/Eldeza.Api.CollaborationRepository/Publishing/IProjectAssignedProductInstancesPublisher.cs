/*
 * Declares the step that writes product instances assigned to the project. Publish has the same
 * parameter and result types as IProductContentPublisher.Publish: a write access, the model
 * structure, a ProductsPublication, a ProductInstancesMatch and a diagnostic log go in, and
 * written instances keyed by exchange instance come out.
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

namespace Eldeza.Api.CollaborationRepository.Publishing;

/// <summary>
/// Публикует экземпляры изделий, назначенные проекту.
/// </summary>
internal interface IProjectAssignedProductInstancesPublisher
{
    ConstantDictionary<IReadOnlyExchangeProductInstance, IProductInstance> Publish(RepositoryWriteAccess access, ExchangeModelStructure modelStructure, ProductsPublication productsPublication, ProductInstancesMatch matchedInstances, OperationDiagnosticLog operationDiagnosticLog);
}
