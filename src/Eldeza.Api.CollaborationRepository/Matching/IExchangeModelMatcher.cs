/*
 * Matches an exchange model's structure against repository content read through an access object,
 * and reports to a diagnostic log.
 */
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Api.Model.Output;

namespace Eldeza.Api.CollaborationRepository.Matching;

internal interface IExchangeModelMatcher
{
    ExchangeModelMatch Match(
        IRepositoryReadAccess access,
        ExchangeModelStructure modelStructure,
        OperationDiagnosticLog operationDiagnosticLog);
}
