/*
 * Runs three matching stages against read access to the repository and bundles their results.
 * Products are matched first because both instance matchers take that product map as input.
 * Content and project-assigned instances are then matched from the same product map. Every stage
 * writes into the shared diagnostic log. Any error in that log, including errors recorded before
 * this call, makes the method return null instead of a partial match.
 */
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Resources;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Guard;

namespace Eldeza.Api.CollaborationRepository.Matching
{
    internal sealed class ExchangeModelMatcher : IExchangeModelMatcher
    {
        private readonly IProductMatcher _productMatcher;
        private readonly IProductContentMatcher _productContentMatcher;
        private readonly IProjectAssignedProductInstancesMatcher _projectAssignedProductInstancesMatcher;

        public ExchangeModelMatcher(IProductMatcher productMatcher,
            IProductContentMatcher productContentMatcher,
            IProjectAssignedProductInstancesMatcher projectAssignedProductInstancesMatcher)
        {
            ThrowIf.Argument.IsNull(productMatcher, nameof(productMatcher));
            ThrowIf.Argument.IsNull(productContentMatcher, nameof(productContentMatcher));
            ThrowIf.Argument.IsNull(projectAssignedProductInstancesMatcher, nameof(projectAssignedProductInstancesMatcher));
            _productMatcher = productMatcher;
            _productContentMatcher = productContentMatcher;
            _projectAssignedProductInstancesMatcher = projectAssignedProductInstancesMatcher;
        }

        public ExchangeModelMatch? Match(
            IRepositoryReadAccess access,
            ExchangeModelStructure modelStructure,
            OperationDiagnosticLog operationDiagnosticLog)
        {
            ThrowIf.Argument.IsNull(access, nameof(access));
            ThrowIf.Argument.IsNull(modelStructure, nameof(modelStructure));
            ThrowIf.Argument.IsNull(operationDiagnosticLog, nameof(operationDiagnosticLog));

            // Later stages run even when an earlier stage has already logged errors. Success is
            // decided only afterwards by the log check, so all problems are collected in one pass.
            var products = _productMatcher.Match(access, modelStructure, operationDiagnosticLog);
            var content = _productContentMatcher.Match(modelStructure, products, operationDiagnosticLog);
            var projectAssignedInstances =
                _projectAssignedProductInstancesMatcher.Match(modelStructure, products, operationDiagnosticLog);

            // Example: if product matching logs one error, content and project matching still run
            // and may add diagnostics, but Errors is non-empty and the result is null.
            return operationDiagnosticLog.Errors.Any()
                ? null
                : new ExchangeModelMatch(products, content, projectAssignedInstances);
        }
    }
}
