/*
 * Declares the step that pairs product instances assigned to the project with repository
 * instances. It takes no repository access: it works from the model structure and the already
 * matched product pairs, reports into the diagnostic log and returns a ProductInstancesMatch.
 */
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common;

namespace Eldeza.Api.CollaborationRepository.Matching;

/// <summary>
/// Сопоставляет экземпляры, назначенные проекту, с экземплярами репозитория.
/// </summary>
internal interface IProjectAssignedProductInstancesMatcher
{
    ProductInstancesMatch Match(ExchangeModelStructure modelStructure, ReadOnlyDictionary<IReadOnlyExchangeProduct, IReadOnlyProduct> matchedProducts, OperationDiagnosticLog operationDiagnosticLog);
}
