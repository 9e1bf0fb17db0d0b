using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.TableView.DataProvider.Data;

/// <summary>
/// Экземпляры строки табличного вида по их идентификаторам.
/// </summary>
public sealed class InstancesCollection
{
    internal InstancesCollection(ConstantDictionary<InstanceId, IInstanceWithEveryFamily> instances)
    {
        Instances = instances;
    }

    /// <summary>
    /// Коллекция без экземпляров.
    /// </summary>
    public static InstancesCollection Empty { get; } = new(ConstantDictionary<InstanceId, IInstanceWithEveryFamily>.Empty);

    public ConstantDictionary<InstanceId, IInstanceWithEveryFamily> Instances { get; }

    public int Count => Instances.Count;

    public Dictionary<InstanceId, IInstanceWithEveryFamily>.KeyCollection Keys => Instances.Keys;

    /// <summary>
    /// The instances without their ids.
    /// </summary>
    public Dictionary<InstanceId, IInstanceWithEveryFamily>.ValueCollection Values => Instances.Values;

    /// <summary>
    /// A collection of one instance.
    /// </summary>
    public static InstancesCollection Create(InstanceId id, IInstanceWithEveryFamily instance) =>
        new(ConstantDictionary.Create((id, instance)));

    /// <summary>
    /// The instances the predicate keeps.
    /// </summary>
    public InstancesCollection Filter(Func<IInstanceWithEveryFamily, InstanceId, bool> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);

        var builder = new InstancesCollectionBuilder(0);
        foreach (var (id, instance) in Instances)
        {
            if (predicate(instance, id))
            {
                builder.Add(id, instance);
            }
        }

        return builder.MoveToInstancesCollection();
    }

    /// <summary>
    /// The instances whose ids the predicate keeps.
    /// </summary>
    public InstancesCollection Filter(Func<InstanceId, bool> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);

        return Filter((_, id) => predicate(id));
    }
}
