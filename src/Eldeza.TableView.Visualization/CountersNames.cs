/*
 * Wraps a constant map from counter instance id to display name, and lookups go straight to it;
 * Empty holds no entries.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.TableView.Visualization;

public readonly record struct CountersNames(ConstantDictionary<InstanceId, string> CounterIdToNameMap)
{
    public static readonly CountersNames Empty = new(ConstantDictionary<InstanceId, string>.Empty);

    /// <summary>
    /// counterName may be null only when this returns false.
    /// </summary>
    public bool TryGetValue(InstanceId counterId, [MaybeNullWhen(false)] out string counterName)
    {
        return CounterIdToNameMap.TryGetValue(counterId, out counterName);
    }
}
