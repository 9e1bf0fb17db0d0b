/*
 * Context for attaching a predefined single family to a product instance. Construction wraps the
 * attaching context in an Attachable, through which callers mark the family attached and set its
 * properties. Those edits collect in the pending-changes storage. Later, ApplyChangesInternal
 * pushes them into the product instance under repository write access.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.FamiliesAttaching;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;

namespace Eldeza.ModelsRepository.Implementation.FamiliesAttaching
{
	/// <remarks>
	/// Потокобезопасно:
	/// - добавление и изменение поддерживают параллельность;
	/// - вызов метода применения изменения синхронизирует со всеми добавлениями.
	/// </remarks>
	internal sealed class AttachFamilyProcessingContext<TFamily> : ProcessingContextBase, IAttachFamilyProcessingContext<TFamily> where TFamily : IPredefinedFamilyFacade, ISingleFamilyFacade
	{
		#region Variables

		/// <summary>
		/// Not readonly because it is cleared once changes have been applied.
		/// </summary>
		private ITransientFamilyPendingChangesStorage _pendingChangesStorage;

		#endregion


		#region Construction and destruction

		public AttachFamilyProcessingContext(ProductInstanceId id, ITransientFamilyPendingChangesStorage pendingChangesStorage, AttachingContext attachingContext) : base(id)
		{
			Guard.ThrowIf.Argument.IsNull(pendingChangesStorage, nameof(pendingChangesStorage));

			_pendingChangesStorage = pendingChangesStorage;
			// The attaching context is not null-checked here; a null one fails only when
			// EnsureAttached is called.
			Attachable = new Attachable<TFamily>(attachingContext);
		}

		#endregion


		#region Interface IAttachingProcessingContext

		/// <remarks>
		/// Потокобезопасно.
		/// </remarks>
		public IAttachable<TFamily> Attachable { get; }

		#endregion


		#region Virtual functions of the base class

		/// <summary>
		/// Метод, выполняющий применение изменения к родителю.
		/// </summary>
		protected override void ApplyChangesInternal(RepositoryWriteAccess repositoryWriteAccess)
		{
			// If the product instance is no longer in the repository, the pending changes are
			// skipped without error.
			if (repositoryWriteAccess.TryGetProductInstance(ProductInstanceId, out var productInstance))
				_pendingChangesStorage.ApplyChanges(productInstance);
			// The storage is dropped whether or not it was applied, so its changes reach a product
			// instance at most once per context.
			_pendingChangesStorage = null;
		}

		#endregion
	}
}
