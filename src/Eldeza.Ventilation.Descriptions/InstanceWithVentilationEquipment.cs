/*
 * Exposes the ventilation equipment list of one product instance as a registered description view,
 * with no matrix. The static constructor registers CreateFromMembers under
 * IInstanceWithVentilationEquipment with one list member, and the factory builds instances from
 * the member values. NeedRebuild tells the caller whether a change to that member requires a new
 * instance or lets this one be kept.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.VentilationData;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Ventilation.Descriptions
{
	/// <summary>
	/// Exposes every ventilation equipment entry of one instance, with no placement.
	/// </summary>
	[GeneratedDescriptionImplementation]
	public sealed class InstanceWithVentilationEquipment: ProductInstanceDescriptionBase, IInstanceWithVentilationEquipment, System.IEquatable<InstanceWithVentilationEquipment>, INeedRebuildProvider
	{
		public InstanceWithVentilationEquipment(Eldeza.ModelsRepository.DataProvider.ProductInstanceId id, IReadOnlyList<IVentilationEquipmentForCalculations> VentilationEquipment): base(id)
		{
			this.VentilationEquipment = VentilationEquipment;
		}

		public IReadOnlyList<IVentilationEquipmentForCalculations> VentilationEquipment{get;}

		/// <summary>
		/// Registration happens when the type is first used, and the single member declared here is
		/// what CreateFromMembers reads at index 0.
		/// </summary>
		static InstanceWithVentilationEquipment()
		{
			Subscriptions.GeneratedDescriptionsMap<Subscriptions.InstanceDescriptionInfo>.AddDescription(
				typeof(IInstanceWithVentilationEquipment),
				new Subscriptions.InstanceDescriptionInfo
				(
					new Subscriptions.DescriptionMember[]
					{
						new Subscriptions.DescriptionMember(typeof(IVentilationEquipmentForCalculations), Subscriptions.PresenceType.Optional)
					},
					CreateFromMembers
				)
			);
		}

		public bool Equals(InstanceWithVentilationEquipment other)
		{
			if(other is null)
				return false;
			if(object.ReferenceEquals(this, other))
				return true;
			if(this.GetType() != other.GetType())
				return false;
			// Order-sensitive comparison: reordered equipment makes two views unequal.
			return Id.Equals(other.Id) && VentilationEquipment.SequenceEqual(other.VentilationEquipment);
		}

		/// <summary>
		/// Objects of other types become null through the as cast, so they compare unequal.
		/// </summary>
		public override bool Equals(object obj) => Equals(obj as InstanceWithVentilationEquipment);

		public bool NeedRebuild(Subscriptions.DescriptionMember member, Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<(Eldeza.ModelsRepository.DataProvider.FamilyId, System.Type)> typedFamilies)
		{
			// Rebuild unless both the incoming family set and the held equipment list are empty; 0
			// and 0 keeps the view, 1 and 0 or 0 and 2 rebuilds it.
			if(member.Equals(new(typeof(IVentilationEquipmentForCalculations), Subscriptions.PresenceType.Optional)))
				return typedFamilies.Count != 0 || VentilationEquipment.Count != 0;

			// A member not declared in the static constructor leaves the view as it is.
			return false;
		}

		/// <summary>
		/// Slot 0 is cast to a list of IFamilyFacadeBase before it is converted to the equipment
		/// interface, so anything else in that slot throws InvalidCastException when the view is
		/// built.
		/// </summary>
		private static IProductInstanceDescription CreateFromMembers(Eldeza.ModelsRepository.DataProvider.ProductInstanceId id, System.Collections.Generic.IReadOnlyList<object> members) => new InstanceWithVentilationEquipment
		(
			id,
			global::Eldeza.ModelsRepository.PredefinedFamilies.FamilyFacadeExtensions.Cast<IVentilationEquipmentForCalculations>((System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.PredefinedFamilies.IFamilyFacadeBase>)members[0 /* IVentilationEquipmentForCalculations.VentilationEquipment */])
		);
	}
}
