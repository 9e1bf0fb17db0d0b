/*
 * Orders layer names so that system layers come first, then sorts naturally and case-insensitively
 * within each group, using a comparer built from the provider's system layer names. The
 * ConstantList overload validates its input, routes through the sequence overload and materializes
 * the result.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.CadPlatform;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using NaturalSort.Extension;

namespace Eldeza.CadViewEntities.Layers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentLayerNamesSorter : IConcurrentLayerNamesSorter
{
    private readonly IConcurrentLayerNameProvider _layerNameProvider;

    // ReSharper disable once ConvertToPrimaryConstructor
    public ConcurrentLayerNamesSorter(IConcurrentLayerNameProvider layerNameProvider)
    {
        Guard.ThrowIf.Argument.IsNull(layerNameProvider);

        _layerNameProvider = layerNameProvider;
    }

    public IEnumerable<string> Sort(IEnumerable<string> layerNames)
    {
        Guard.ThrowIf.Argument.IsNull(layerNames);

        // A new comparer is built on every call, so the system names are read again each time.
        LayerNameComparer layerNameComparer = new(_layerNameProvider.GetSystemLayerNames());
        // OrderBy is deferred: names are compared only when the result is enumerated, and names
        // that compare equal keep their input order.
        return layerNames.OrderBy(name => name, layerNameComparer);
    }

    public ConstantList<string> Sort(ConstantList<string> layerNames)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(layerNames.IsValid, nameof(layerNames));

        return Sort(layerNames.AsEnumerable()).ToConstantList();
    }
}
