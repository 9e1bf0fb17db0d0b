/*
 * Publishes the content instances of new products through NestedInstancesPublisher, then clears
 * any project assignment instance value on every resulting repository instance, whether matched or
 * newly created. It returns the same map it received.
 */
namespace Eldeza.Api.CollaborationRepository.Publishing;

using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Matching;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;

internal sealed class ProductContentPublisher : IProductContentPublisher
{
    private readonly NestedInstancesPublisher _nestedInstancesPublisher;

    public ProductContentPublisher(NestedInstancesPublisher nestedInstancesPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(nestedInstancesPublisher);

        _nestedInstancesPublisher = nestedInstancesPublisher;
    }

    [SideEffects]
    public ConstantDictionary<IReadOnlyExchangeProductInstance, IProductInstance> Publish(RepositoryWriteAccess access, ExchangeModelStructure modelStructure, ProductsPublication productsPublication, ProductInstancesMatch matchedContent, OperationDiagnosticLog operationDiagnosticLog)
    {
        Guard.ThrowIf.Argument.IsNull(modelStructure);
        Guard.ThrowIf.Argument.IsNull(productsPublication);
        Guard.ThrowIf.Argument.IsNull(matchedContent);
        Guard.ThrowIf.Argument.IsNull(operationDiagnosticLog);

        // Note: Content is owned by new products only.
        var publishedInstances = _nestedInstancesPublisher.Publish(access, modelStructure.NewProducts.AsEnumerable(), productsPublication, matchedContent, operationDiagnosticLog);

        // Clearing covers every instance in the map, so a matched content instance also loses any
        // project value it had in the repository.
        foreach (var (_, repositoryInstance) in publishedInstances)
        {
            ClearProject(repositoryInstance);
        }

        return publishedInstances;
    }

    [SideEffects(SideEffects.ReferentialTransparency)]
    private static void ClearProject(IProductInstance contentInstance)
    {
        // The property may be absent, in which case nothing happens. A value is cleared only when
        // an instance value is present, so instances without one are left untouched.
        var projectProperty = PropertyLookup.Find(contentInstance, ProjectAssignment.FieldId);

        if (projectProperty is not null && projectProperty.TryGetInstanceValue(out IEvaluableValue? _))
        {
            projectProperty.ClearInstanceValue();
        }
    }
}
