/*
 * Tracks which instances of a collection never appear in any presented group. Every instance
 * starts out as lost and is removed once it is seen.
 */
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.DataProvider.Data;
using Eldeza.TableView.DataProvider.Tree;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.TableView.DataProvider;

internal sealed class LostInstancesDetector
{
	private readonly Dictionary<InstanceId, IInstanceWithEveryFamily> _lostInstances;

	public LostInstancesDetector(InstancesCollection instances)
	{
		Guard.ThrowIf.Argument.IsNull(instances);

		_lostInstances = new Dictionary<InstanceId, IInstanceWithEveryFamily>(instances.Count);
		foreach (var (instanceId, instance) in instances.Instances)
		{
			_lostInstances.Add(instanceId, instance);
		}
	}

	public void MarkInstancesAsFound(ReadOnlyList<IGroupOfInstancesNodeWithInnerGroups> presented)
	{
		// Only the instance keys of the given groups themselves are read, not those of their inner
		// groups. An instance seen twice causes no error, since removing a key that is already
		// gone does nothing.
		Guard.ThrowIf.Argument.IsStructNotInitialized(presented.IsValid, nameof(presented));

		foreach (var columnValue in presented)
		{
			foreach (var instanceId in columnValue.Instances.Keys)
			{
				_lostInstances.Remove(instanceId);
			}
		}
	}

	public bool IsLost(InstanceId id) => _lostInstances.ContainsKey(id);
}
