/*
 * Declares the step that publishes an exchange model's products into the repository through a
 * write access, guided by the match of the model's structure against the repository.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Matching;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Guard;
using System.Linq;

namespace Eldeza.Api.CollaborationRepository.Publishing;

/// <summary>
/// Публикует изделия модели обмена в репозиторий.
/// </summary>
internal interface IExchangeModelProductsPublisher
{
    /// <summary>
    /// Returns a ProductsPublication, the type the product instances publisher takes in.
    /// </summary>
    ProductsPublication Publish(RepositoryWriteAccess access, ExchangeModelStructure modelStructure, ExchangeModelMatch match, OperationDiagnosticLog operationDiagnosticLog);
}
