/*
 * Orders instances for scene updating by their pending detail-level change, and drops those that
 * have none. Each id's graphic state controller reports the direction of the change and whether
 * the object is visible. Visible items gaining detail come first, visible items losing detail come
 * next, and invisible items come last.
 */
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewEntities.SceneUpdating;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SceneUpdatePrioritizer : ISceneUpdatePrioritizer
{
    private readonly ISceneGraphicsController _sceneGraphicsController;

    public SceneUpdatePrioritizer(ISceneGraphicsController sceneGraphicsController)
    {
        Guard.ThrowIf.Argument.IsNull(sceneGraphicsController);
            
        _sceneGraphicsController = sceneGraphicsController;
    }

    public ConstantList<InstanceId> PrioritizeByGraphicState(
        IEnumerable<InstanceId> ids,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(ids);

        var intermediateResult = new List<(InstanceId id, int priority)>();
        foreach (InstanceId id in ids)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                // On cancellation, partial work is discarded and an empty list is returned.
                return ConstantList<InstanceId>.Empty;
            }

            IConcurrentObjectGraphicStateController controller = _sceneGraphicsController.ProvideObjectGraphicStateController(id);
            (int detailLevelChangeDirection, bool isVisible) = controller.GetInformationAboutTargetState();
            if (detailLevelChangeDirection != 0)
            {
                intermediateResult.Add((id, DeterminePriority(detailLevelChangeDirection, isVisible)));
            }
        }

        // List.Sort is not stable, so ids with equal priority may not keep their input order.
        intermediateResult.Sort((left, right) => left.priority.CompareTo(right.priority));
        return intermediateResult.ToConstantList(pair => pair.id);
    }

    private static int DeterminePriority(int detailLevelChange, bool isObjectVisible)
    {
        // An invisible item ranks 2 whatever the direction. A visible item ranks 1 for a negative
        // direction and 0 for a positive one.
        if (!isObjectVisible)
        {
            return 2;
        }
            
        return detailLevelChange < 0
            ? 1
            : 0;
    }
}
