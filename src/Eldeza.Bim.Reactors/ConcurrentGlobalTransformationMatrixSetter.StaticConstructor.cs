/*
 * Attaches a global transformation matrix to each instance that has a transformation, through a
 * description router. For every product and instance pair, the router folds a matrix starting from
 * identity by multiplying the running matrix by the instance's SpaceGraphicModel transformation.
 * It then writes the result into the attached IGlobalTransformationMatrix through
 * TransformationAccessor. The static constructor builds that accessor before any Subscribe call.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;

namespace Eldeza.Bim.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentGlobalTransformationMatrixSetter : IConcurrentRepositoryDescriptionRouterSubscriber
{
    /// <summary>
    /// Expression tree that selects the Transformation property, built once and shared by every
    /// instance, so SetProperty receives the same accessor on each call.
    /// </summary>
    private static readonly Expression<Func<IGlobalTransformationMatrix, TransformationMatrix>> TransformationAccessor;

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);

        router.ForProducts<IAnyProductDescription>()
              .ForInstances<IInstanceDescriptionWithTransformation>()
              .Aggregate(TransformationMatrixStruct.Identity, (instanceData, aggregatedTransformation) => aggregatedTransformation * instanceData.Item2.SpaceGraphicModel.Transformation)
              .Attach<IGlobalTransformationMatrix>((data, attachable) => attachable.EnsureAttached()
                                                                                 .SetProperty(TransformationAccessor, data.Item2));
    }

    #region ctor
    static ConcurrentGlobalTransformationMatrixSetter()
    {
        var param = Expression.Parameter(typeof(IGlobalTransformationMatrix), "f");
        // Expression.Property looks up the property by its name on the interface type, so the
        // nameof reference keeps that lookup in step with a rename.
        TransformationAccessor = Expression.Lambda<Func<IGlobalTransformationMatrix, TransformationMatrix>>(Expression.Property(param, nameof(IGlobalTransformationMatrix.Transformation)), param);
    }
    #endregion
}
