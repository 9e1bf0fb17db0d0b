/*
 * Copies a product instance's current level onto another instance through their transient
 * current-level families, even when those families are not attached.
 */
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ModelsRepository.Utils {

	public static class CurrentLevelHelper {

		public static void ApplyLevelFromSource(RepositoryWriteAccess writeAccess, ProductInstanceId targetId, ProductInstanceId sourceId) {
			// If either instance is missing, nothing is changed.
			if (!writeAccess.TryGetProductInstance(sourceId, out var sourceInstance)
					|| !writeAccess.TryGetProductInstance(targetId, out var targetInstance)) 
				return;

			var levelInstanceId = sourceInstance.AsReadOnly().GetTransientFamilyEvenIfNotAttached<IProductCurrentLevel>().Facade().LevelId;

			// An empty level clears the target's value instead of storing InstanceId.Empty.
			if (levelInstanceId.Equals(InstanceId.Empty)) {
				targetInstance.GetTransientFamilyEvenIfNotAttached<IProductCurrentLevel>().EditableFacade().ClearValue(l => l.LevelId);
				return;
			}

			targetInstance.GetTransientFamilyEvenIfNotAttached<IProductCurrentLevel>().EditableFacade().SetProperty(f => f.LevelId, levelInstanceId);
		}
	}

}
