/*
 * Computes values for a product instance ID by walking a chain of instances: the instance itself,
 * then each one reached by repeatedly taking GetBottomInstanceId until the ID's context is empty.
 * One shared loop folds every instance it finds into a running value. The public methods differ
 * only in the starting value and the fold. They yield a combined transformation matrix, or the
 * family IDs or instance field IDs each step's transformation depends on.
 */
#nullable enable

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.SpaceModel;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentProductInstanceTransformationProvider : IConcurrentProductInstanceTransformationProvider
{
    private readonly IConcurrentProductInstanceTransformer _productInstanceTransformer;

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="productInstanceTransformer">Трансформер продуктов</param>
    public ConcurrentProductInstanceTransformationProvider(IConcurrentProductInstanceTransformer productInstanceTransformer)
    {
        ThrowIf.Argument.IsNull(productInstanceTransformer, nameof(productInstanceTransformer));
        _productInstanceTransformer = productInstanceTransformer;
    }

    /// <inheritdoc />
    public Prisarix.Common.ValueObjects.Common.TransformationMatrix GetProductInstanceTransformation(IRepositoryReadAccess repositoryReadAccess, ProductInstanceId productInstanceId)
    {
        ThrowIf.Argument.IsNull(repositoryReadAccess, nameof(repositoryReadAccess));
        return AggregateResultToTopInstance(
            Prisarix.Common.ValueObjects.Common.TransformationMatrix.Identity,
            static (previousMatrix, instance, transformer) =>
            {
                // Each step multiplies on the left: with a start instance A followed by B, the
                // result goes from M(A)·Identity = M(A) to M(B)·M(A).
                return transformer.GetTransformationMatrix(instance) * previousMatrix;
            },
            repositoryReadAccess, productInstanceId);
    }

    /// <inheritdoc />
    public List<FamilyId> GetProductInstanceTransformationDependenciesFamilyIds(IRepositoryReadAccess repositoryReadAccess, ProductInstanceId productInstanceId)
    {
        ThrowIf.Argument.IsNull(repositoryReadAccess, nameof(repositoryReadAccess));
        return AggregateResultToTopInstance(
            new List<FamilyId>(productInstanceId.ContextId.RootPathId.Length + 1),
            static (list, instance, transformer) =>
            {
                list.Add(transformer.GetTransformationFamilyId(instance)); 
                return list; 
            },
            repositoryReadAccess, productInstanceId);
    }

    /// <inheritdoc />
    public List<InstanceFieldId> GetProductInstanceTransformationDependenciesInstanceFieldIds(IRepositoryReadAccess repositoryReadAccess, ProductInstanceId productInstanceId)
    {
        ThrowIf.Argument.IsNull(repositoryReadAccess, nameof(repositoryReadAccess));
        return AggregateResultToTopInstance(
            new List<InstanceFieldId>(productInstanceId.ContextId.RootPathId.Length + 1),
            static (list, instance, transformer) =>
            {
                list.Add(transformer.GetTransformationInstanceFieldId(instance)); 
                return list; 
            },
            repositoryReadAccess, productInstanceId);
    }

    private T AggregateResultToTopInstance<T>(T initialValue, Func<T, IReadOnlyProductInstance, IConcurrentProductInstanceTransformer, T> aggregatingFunction, IRepositoryReadAccess repositoryReadAccess, ProductInstanceId productInstanceId)
    {
        var result = initialValue;
        while (true)
        {
            // An ID with no instance in the repository adds nothing, but the walk still moves on
            // to the next ID.
            if (repositoryReadAccess.TryGetProductInstance(productInstanceId, out var productInstance))
            {
                result = aggregatingFunction(result, productInstance, _productInstanceTransformer);
            }

            // The check follows the fold, so the instance whose context is empty is itself
            // included before the loop stops.
            if (productInstanceId.IsContextEmpty)
            {
                break;
            }
        
            productInstanceId = productInstanceId.GetBottomInstanceId();
        }
        return result;
    }
}
