/*
 * Matches the nested instances of existing exchange products against those of their matched
 * repository products, keeping only repository instances assigned to the model's project. The
 * nested instances matcher does the matching; this class supplies the existing products and builds
 * an index for each repository product.
 */
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common;

namespace Eldeza.Api.CollaborationRepository.Matching;

internal sealed class ProjectAssignedProductInstancesMatcher : IProjectAssignedProductInstancesMatcher
{
    private readonly NestedInstancesMatcher _nestedInstancesMatcher;

    public ProjectAssignedProductInstancesMatcher(NestedInstancesMatcher nestedInstancesMatcher)
    {
        Guard.ThrowIf.Argument.IsNull(nestedInstancesMatcher, nameof(nestedInstancesMatcher));

        _nestedInstancesMatcher = nestedInstancesMatcher;
    }

    public ProductInstancesMatch Match(
        ExchangeModelStructure modelStructure,
        ReadOnlyDictionary<IReadOnlyExchangeProduct, IReadOnlyProduct> matchedProducts,
        OperationDiagnosticLog operationDiagnosticLog)
    {
        Guard.ThrowIf.Argument.IsNull(modelStructure, nameof(modelStructure));
        // The matched products dictionary is a struct; an uninitialized one is rejected.
        Guard.ThrowIf.Argument.IsStructNotInitialized(matchedProducts.IsValid, nameof(matchedProducts));
        Guard.ThrowIf.Argument.IsNull(operationDiagnosticLog, nameof(operationDiagnosticLog));

        // The index callback ignores the exchange product and uses only the repository product and
        // the project id.
        return _nestedInstancesMatcher.Match(
            modelStructure.ExistingProducts.AsEnumerable(),
            matchedProducts,
            (IReadOnlyExchangeProduct _, IReadOnlyProduct repositoryProduct) => IndexProjectInstances(repositoryProduct, modelStructure.ProjectId),
            operationDiagnosticLog);
    }

    private static NestedInstancesIndex IndexProjectInstances(IReadOnlyProduct repositoryProduct, Guid projectId)
    {
        // e.g. a repository product with three nested instances, one assigned to another project
        // and one without the project field, yields an index holding only the remaining instance.
        return new NestedInstancesIndex(repositoryProduct.NestedInstances
            .Where(instance => ProjectAssignment.IsAssignedTo(instance, projectId))
            .ToConstantList());
    }
}
