/*
 * Sealed implementation of IInstanceWithEditableAirConsumption holding a product instance id and
 * an optional editable air consumption. Its static constructor registers the interface in the
 * generated descriptions map, pairing a single SingleOptional member with CreateFromMembers, which
 * expects the member values in that same order.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.VentilationData;

namespace Eldeza.Ventilation.Descriptions
{
	[GeneratedDescriptionImplementation]
	public sealed class InstanceWithEditableAirConsumption: ProductInstanceDescriptionBase, IInstanceWithEditableAirConsumption, System.IEquatable<InstanceWithEditableAirConsumption>, INeedRebuildProvider
	{
		public InstanceWithEditableAirConsumption(Eldeza.ModelsRepository.DataProvider.ProductInstanceId id, IEditableAirConsumption AirConsumption): base(id)
		{
			this.AirConsumption = AirConsumption;
		}

		public IEditableAirConsumption AirConsumption{get;}

		static InstanceWithEditableAirConsumption()
		{
			Subscriptions.GeneratedDescriptionsMap<Subscriptions.InstanceDescriptionInfo>.AddDescription(
				typeof(IInstanceWithEditableAirConsumption),
				new Subscriptions.InstanceDescriptionInfo
				(
					new Subscriptions.DescriptionMember[]
					{
						new Subscriptions.DescriptionMember(typeof(IEditableAirConsumption), Subscriptions.PresenceType.SingleOptional)
					},
					CreateFromMembers
				)
			);
		}

		public bool Equals(InstanceWithEditableAirConsumption other)
		{
			if(other is null)
				return false;
			if(object.ReferenceEquals(this, other))
				return true;
			if(this.GetType() != other.GetType())
				return false;
			// AirConsumption is optional, so either side may be null; two views with no
			// consumption compare equal.
			return Id.Equals(other.Id) && object.Equals(AirConsumption, other.AirConsumption);
		}

		/// <summary>
		/// The as-cast turns an object of any other type into null, so this overload returns false
		/// for it instead of throwing.
		/// </summary>
		public override bool Equals(object obj) => Equals(obj as InstanceWithEditableAirConsumption);

		/// <summary>
		/// Both branches return false, so a change to the air consumption member, or to any other
		/// member, never asks for a rebuild.
		/// </summary>
		public bool NeedRebuild(Subscriptions.DescriptionMember member, Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<(Eldeza.ModelsRepository.DataProvider.FamilyId, System.Type)> typedFamilies)
		{
			if(member.Equals(new(typeof(IEditableAirConsumption), Subscriptions.PresenceType.SingleOptional)))
				return false;

			return false;
		}

		/// <summary>
		/// The cast assumes members[0] holds the IEditableAirConsumption value; for example, a
		/// one-element list containing null builds an instance whose AirConsumption is null.
		/// </summary>
		private static IProductInstanceDescription CreateFromMembers(Eldeza.ModelsRepository.DataProvider.ProductInstanceId id, System.Collections.Generic.IReadOnlyList<object> members) => new InstanceWithEditableAirConsumption
		(
			id,(IEditableAirConsumption)members[0 /* IEditableAirConsumption.AirConsumption */]
		);
	}
}
