/*
 * Matches the product instances of an exchange model structure against the repository, given
 * products already paired between the exchange model and the repository, and reports to a
 * diagnostic log.
 */
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.ModelsRepository.Products;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;

namespace Eldeza.Api.CollaborationRepository.Matching;

internal interface IProductContentMatcher
{
    ProductInstancesMatch Match(
        ExchangeModelStructure modelStructure,
        ReadOnlyDictionary<IReadOnlyExchangeProduct, IReadOnlyProduct> matchedProducts,
        OperationDiagnosticLog operationDiagnosticLog);
}
