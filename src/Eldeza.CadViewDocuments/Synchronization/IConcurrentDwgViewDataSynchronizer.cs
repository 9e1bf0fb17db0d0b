using Eldeza.CadViewEntities.SceneUpdating;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments.Synchronization;

/// <summary>
/// Keeps which views show which model objects, and each view's scene update controller, so a changed
/// object is redrawn in every view that shows it.
/// </summary>
internal interface IConcurrentDwgViewDataSynchronizer
{
	/// <summary>
	/// Records that the view shows the object.
	/// </summary>
	void AddViewForObject(InstanceId targetObjectId, ViewId documentId);

	/// <summary>
	/// Records that the view no longer shows the object.
	/// </summary>
	void RemoveViewForObject(InstanceId targetObjectId, ViewId documentId);

	/// <summary>
	/// Records that the view shows no object any more.
	/// </summary>
	void RemoveViewForAllObjects(ViewId documentId);

	/// <summary>
	/// Registers the controller that redraws the view's objects.
	/// </summary>
	void AddSceneUpdateController(ViewId documentId, IConcurrentSceneUpdateController updateController);

	/// <summary>
	/// Unregisters the view's controller.
	/// </summary>
	void RemoveSceneUpdateController(ViewId documentId);
}
