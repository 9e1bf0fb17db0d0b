/*
 * For product instances whose surface incut points are not empty, attaches the
 * ITraceSurfaceIncutPoints family and writes those points into its Points property. Subscribe
 * wires the pipeline, and FillIncutPoints performs the attach-then-write step for each matched
 * instance.
 */
using System.Linq.Expressions;
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Prisarix.Common.Guard;

namespace Eldeza.Bim.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTraceIncutPointsSetter : IConcurrentRepositoryDescriptionRouterSubscriber
{
    /// <summary>
    /// The property selector is built once as a static expression tree and reused by every
    /// SetProperty call.
    /// </summary>
    private static readonly Expression<Func<ITraceSurfaceIncutPoints, SurfaceIncutPoints>> PointsAccessor = points => points.Points;

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router, nameof(router));

        // The points are selected per instance, keyed by the instance id in Item2. Instances
        // without incut points are filtered out before Attach.
        router
            .ForProducts<IAnyProductDescription>()
            .ForInstances<IAnyProductInstanceDescription>()
            .SelectNotEmptySurfaceIncutPoints(data => data.Item2.Id)
            .Attach<ITraceSurfaceIncutPoints>(FillIncutPoints);
    }

    /// <summary>
    /// EnsureAttached returns the attached family object, and SetProperty then writes the points
    /// through the cached selector.
    /// </summary>
    private static void FillIncutPoints(
        SurfaceIncutPoints traceSurfaceIncutPoints,
        IAttachable<ITraceSurfaceIncutPoints> attachable
    ) => attachable.EnsureAttached().SetProperty(PointsAccessor, traceSurfaceIncutPoints);
}
