using System.Collections.Immutable;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadTraceRouting.Common.MonitorInputPoint;

/// <summary>
/// One per project: <see cref="ObjectTargetInputPointMonitor"/> hands it the entities under the
/// cursor at each input point, and the routing commands read the product instance among them.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentObjectTargetReactor : IConcurrentObjectTargetReactor
{
    private readonly object _syncRoot = new();
    private ImmutableArray<ObjectId> _apertureEntities = ImmutableArray<ObjectId>.Empty;

    public ProductInstanceId? GetTarget(CadEnvironment cadEnvironment)
    {
        ImmutableArray<ObjectId> apertureEntities;
        lock (_syncRoot)
        {
            apertureEntities = _apertureEntities;
        }

        // The entities are opened only here, on the command's side, not in the monitor's callback;
        // the first one that is a product instance is the target.
        foreach (var entityId in apertureEntities)
        {
            if (!cadEnvironment.OpenCadObjectService.TryOpen(entityId, OpenMode.ForRead, out SpaceRigidViewEntity? entity))
            {
                continue;
            }

            using var entityCookie = entity.ToCookie();
            if (entity.TryGetProductInstanceId(out var instanceId))
            {
                return instanceId;
            }
        }

        return null;
    }

    public void Reset()
    {
        lock (_syncRoot)
        {
            _apertureEntities = ImmutableArray<ObjectId>.Empty;
        }
    }

    public void SetApertureEntities(ImmutableArray<ObjectId> apertureEntities)
    {
        lock (_syncRoot)
        {
            _apertureEntities = apertureEntities;
        }
    }
}
