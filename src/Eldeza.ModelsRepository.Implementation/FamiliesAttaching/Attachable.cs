/*
 * Entry point that attaches a family and hands back a setter for its properties. EnsureAttached
 * marks the shared pending-changes storage as attached, then asks the provider for a setter over
 * that same storage. The result is cast to the family-typed setter interface; if the provider
 * returns another setter type, the cast throws InvalidCastException.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.ModelsRepository.Implementation.FamiliesAttaching
{
	internal sealed class Attachable<TFamily> : IAttachable<TFamily> where TFamily : IPredefinedFamilyFacade, ISingleFamilyFacade
	{
		#region Variables

		private readonly AttachingContext _attachingContext;

		#endregion


		#region Construction and destruction

		public Attachable(AttachingContext attachingContext)
		{
			// No null check here; a null context fails on the first EnsureAttached.
			_attachingContext = attachingContext;
		}

		#endregion


		#region Interface IPredefinedFamilyFacadeAttachable<TFamily>
		/// <remarks>
		/// Потокобезопасно.
		/// </remarks>
		public ITransientFamilyFacadePropertiesSetter<TFamily> EnsureAttached()
		{
			_attachingContext.FamilyPendingChangesStorage.MarkAttached();
			return (ITransientFamilyFacadePropertiesSetter<TFamily>) _attachingContext.PropertiesSetterProvider.ProvideSetterForFamily(_attachingContext.FamilyPendingChangesStorage);
		}

		#endregion
	}
}
