using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.CadViewDocuments.Synchronization;

/// <summary>
/// Tells the view data synchronizer which model instances changed, so their views are redrawn.
/// </summary>
public interface IConcurrentInstanceUpdateNotifier
{
	/// <summary>
	/// Raised with the ids of the instances that changed.
	/// </summary>
	event EventHandler<ConstantSet<InstanceId>>? InstancesChanged;
}
