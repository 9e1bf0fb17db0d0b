/*
 * Computes a combined transformation matrix for instances that carry a transformation and attaches
 * it as IGlobalTransformationMatrix. The router aggregation starts from identity and multiplies in
 * the space-graphic-model transformation of each instance it folds over. The result is written
 * through a cached property expression.
 */
using System;
using System.Linq.Expressions;
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Reactors;

#nullable enable
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentGlobalTransformationMatrixSetter : IConcurrentRepositoryDescriptionRouterSubscriber
{
    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);

        // The running matrix stays on the left and the instance matrix on the right. Matrix
        // products are not commutative, so swapping the operands changes the result.
        router.ForProducts<IAnyProductDescription>()
            .ForInstances<IInstanceDescriptionWithTransformation>()
            .Aggregate(Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct.Identity, static (instanceData, aggregatedTransformation) => aggregatedTransformation * instanceData.Item2.SpaceGraphicModel.Transformation)
            .Attach<IGlobalTransformationMatrix>(static (data, attachable) => attachable.EnsureAttached()
                .SetProperty(TransformationAccessor, (Prisarix.Common.ValueObjects.Common.TransformationMatrix)data.Item2));
    }

    /// <summary>
    /// Built once as a static expression tree that tells SetProperty which property to write.
    /// </summary>
    private static readonly Expression<Func<IGlobalTransformationMatrix, Prisarix.Common.ValueObjects.Common.TransformationMatrix>> TransformationAccessor = f => f.Transformation;
}
