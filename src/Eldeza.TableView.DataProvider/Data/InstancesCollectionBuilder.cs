using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.TableView.DataProvider.Data;

/// <summary>
/// Collects instances by their ids into an <see cref="InstancesCollection"/> (written from Eldeza.TableView.DataProvider's callers).
/// </summary>
internal sealed class InstancesCollectionBuilder
{
    private ConstantDictionary<InstanceId, IInstanceWithEveryFamily>.Builder _builder;

    public InstancesCollectionBuilder(int capacity)
    {
        _builder = ConstantDictionary.CreateBuilder<InstanceId, IInstanceWithEveryFamily>(capacity);
    }

    /// <summary>
    /// Adds the instance; an id added twice is an error.
    /// </summary>
    public void Add(InstanceId id, IInstanceWithEveryFamily instance) => _builder.Add(id, instance);

    /// <summary>
    /// Adds the instance unless its id is in already.
    /// </summary>
    public bool TryAdd(InstanceId id, IInstanceWithEveryFamily instance) => _builder.TryAdd(id, instance);

    /// <summary>
    /// Adds the collection's instances whose ids are not in yet.
    /// </summary>
    public void TryAddRange(InstancesCollection instances)
    {
        Guard.ThrowIf.Argument.IsNull(instances);

        foreach (var (id, instance) in instances.Instances)
        {
            _builder.TryAdd(id, instance);
        }
    }

    /// <summary>
    /// The collection; the builder can't be used afterwards.
    /// </summary>
    public InstancesCollection MoveToInstancesCollection() => new(_builder.MoveToConstant());
}
