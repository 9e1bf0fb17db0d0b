/*
 * Declares the step that writes an exchange model's product instances into the repository through
 * a write access. It works from the model's structure, its match against the repository and the
 * products published before it.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Matching;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;
using System.Linq;

namespace Eldeza.Api.CollaborationRepository.Publishing;

/// <summary>
/// Публикует экземпляры изделий модели обмена в репозиторий.
/// </summary>
internal interface IExchangeModelProductInstancesPublisher
{
    /// <summary>
    /// Takes a ProductsPublication, the type that IExchangeModelProductsPublisher.Publish returns;
    /// the bool reports whether publishing succeeded.
    /// </summary>
    bool TryPublish(RepositoryWriteAccess access, ExchangeModelStructure modelStructure, ExchangeModelMatch match, ProductsPublication productsPublication, OperationDiagnosticLog operationDiagnosticLog);
}
