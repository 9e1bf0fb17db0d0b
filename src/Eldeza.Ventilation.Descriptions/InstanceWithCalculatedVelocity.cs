/*
 * Sealed implementation of IInstanceWithCalculatedVelocity that pairs a product instance id with
 * an optional calculated speed. Its static constructor registers the interface in the generated
 * descriptions map with a one-entry member list and CreateFromMembers as the factory, so the map
 * can build instances from a member array ordered like that list. Equality rests on the id and the
 * speed, and NeedRebuild answers false for every member.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.VentilationData;

namespace Eldeza.Ventilation.Descriptions
{
	[GeneratedDescriptionImplementation]
	public sealed class InstanceWithCalculatedVelocity: ProductInstanceDescriptionBase, IInstanceWithCalculatedVelocity, System.IEquatable<InstanceWithCalculatedVelocity>, INeedRebuildProvider
	{
		public InstanceWithCalculatedVelocity(Eldeza.ModelsRepository.DataProvider.ProductInstanceId id, ICalculatedSpeed Speed): base(id)
		{
			this.Speed = Speed;
		}

		public ICalculatedSpeed Speed{get;}

		/// <summary>
		/// Runs once, before the type is first used, so this registration exists only after
		/// something has touched the class.
		/// </summary>
		static InstanceWithCalculatedVelocity()
		{
			Subscriptions.GeneratedDescriptionsMap<Subscriptions.InstanceDescriptionInfo>.AddDescription(
				typeof(IInstanceWithCalculatedVelocity),
				new Subscriptions.InstanceDescriptionInfo
				(
					new Subscriptions.DescriptionMember[]
					{
						new Subscriptions.DescriptionMember(typeof(ICalculatedSpeed), Subscriptions.PresenceType.SingleOptional)
					},
					CreateFromMembers
				)
			);
		}

		public bool Equals(InstanceWithCalculatedVelocity other)
		{
			if(other is null)
				return false;
			if(object.ReferenceEquals(this, other))
				return true;
			if(this.GetType() != other.GetType())
				return false;
			// Speed is compared null-safely, so two absent speeds compare equal.
			return Id.Equals(other.Id) && object.Equals(Speed, other.Speed);
		}

		public override bool Equals(object obj) => Equals(obj as InstanceWithCalculatedVelocity);

		public bool NeedRebuild(Subscriptions.DescriptionMember member, Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<(Eldeza.ModelsRepository.DataProvider.FamilyId, System.Type)> typedFamilies)
		{
			if(member.Equals(new(typeof(ICalculatedSpeed), Subscriptions.PresenceType.SingleOptional)))
				return false;

			return false;
		}

		/// <summary>
		/// members[0] must line up with the single registered member; a null entry yields a null
		/// Speed, while an object of another type throws InvalidCastException.
		/// </summary>
		private static IProductInstanceDescription CreateFromMembers(Eldeza.ModelsRepository.DataProvider.ProductInstanceId id, System.Collections.Generic.IReadOnlyList<object> members) => new InstanceWithCalculatedVelocity
		(
			id,(ICalculatedSpeed)members[0 /* ICalculatedSpeed.Speed */]
		);
	}
}
