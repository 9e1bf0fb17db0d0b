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
}
