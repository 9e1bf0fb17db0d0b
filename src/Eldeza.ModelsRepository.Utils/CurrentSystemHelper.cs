/*
 * Copies the current system selection from a source onto a target product instance. The id-based
 * overload resolves both instances and then delegates to the composition overload. An empty source
 * system clears the target's selection; any other system is written onto the target's transient
 * selection family.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Utils {

	public static class CurrentSystemHelper {

		public static void ApplySystemFromSource(RepositoryWriteAccess writeAccess, ProductInstanceId targetId, ProductInstanceId sourceId) {
			if (!writeAccess.TryGetProductInstance(sourceId, out var sourceInstance)
					|| !writeAccess.TryGetProductInstance(targetId, out var targetInstance)) 
				return;
			
			// Passing the source as a family composition lets GetSystemId check for a predefined
			// facade first.
			ApplySystemFromSource(targetInstance, sourceInstance.AsFamilyComposition());
		}

		public static void ApplySystemFromSource(IProductInstance target, IFamilyComposition source) {
			Guard.ThrowIf.Argument.IsNull(target);
			Guard.ThrowIf.Argument.IsNull(source);
			
			var sourceSystemFacadeId = GetSystemId(source);
			if (sourceSystemFacadeId.Equals(RepositoryObjectId.Empty)) {
				target.GetTransientFamilyEvenIfNotAttached<ICurrentSystemSelection>().EditableFacade().ClearValue(s => s.SystemId);
				return;
			}

			target.GetTransientFamilyEvenIfNotAttached<ICurrentSystemSelection>().EditableFacade().SetProperty(f => f.SystemId, sourceSystemFacadeId);
		}

		/// <summary>
		/// The source's predefined selection facade is used first. A product instance source falls
		/// back to its transient selection, even when unattached. Any other source gives Empty,
		/// which makes the caller clear the target.
		/// </summary>
		private static RepositoryObjectId GetSystemId(IFamilyComposition source) {
			if (source.TryGetPredefinedFacade<ICurrentSystemSelection>(out var facade))
				return facade.SystemId;
			
			if (source is IProductInstance product)
				return product.AsReadOnly().GetTransientFamilyEvenIfNotAttached<ICurrentSystemSelection>().Facade().SystemId;

			return RepositoryObjectId.Empty;
		}
	}

}
