/*
 * Exposes the velocity colour of one product instance as a registered description view. The static
 * constructor registers CreateFromMembers under IVentilationProductInstanceWithColor with one
 * list-shaped member, and the factory keeps a single colour from that list. NeedRebuild compares
 * the number of incoming colour families with whether a colour is held.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.VentilationData;
using System.Linq;

namespace Eldeza.Ventilation.Descriptions
{
	/// <summary>
	/// Holds at most one velocity colour for an instance, even though the member is declared as a
	/// list.
	/// </summary>
	[GeneratedDescriptionImplementation]
	public sealed class VentilationProductInstanceWithColor: ProductInstanceDescriptionBase, IVentilationProductInstanceWithColor, System.IEquatable<VentilationProductInstanceWithColor>, INeedRebuildProvider
	{
		public VentilationProductInstanceWithColor(Eldeza.ModelsRepository.DataProvider.ProductInstanceId id, IColorByVelocity Color): base(id)
		{
			this.Color = Color;
		}

		public IColorByVelocity Color{get;}

		static VentilationProductInstanceWithColor()
		{
			Subscriptions.GeneratedDescriptionsMap<Subscriptions.InstanceDescriptionInfo>.AddDescription(
				typeof(IVentilationProductInstanceWithColor),
				new Subscriptions.InstanceDescriptionInfo
				(
					new Subscriptions.DescriptionMember[]
					{
						new Subscriptions.DescriptionMember(typeof(IColorByVelocity), Subscriptions.PresenceType.Optional)
					},
					CreateFromMembers
				)
			);
		}

		public bool Equals(VentilationProductInstanceWithColor other)
		{
			if(other is null)
				return false;
			if(object.ReferenceEquals(this, other))
				return true;
			if(this.GetType() != other.GetType())
				return false;
			// object.Equals tolerates a missing colour on either side, unlike the other views
			// here.
			return Id.Equals(other.Id) && object.Equals(Color, other.Color);
		}

		public override bool Equals(object obj) => Equals(obj as VentilationProductInstanceWithColor);

		public bool NeedRebuild(Subscriptions.DescriptionMember member, Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<(Eldeza.ModelsRepository.DataProvider.FamilyId, System.Type)> typedFamilies)
		{
			// Rebuild when the family count differs from what the view holds, which is 1 if Color
			// is set and 0 if not. A held colour with 1 family keeps the view, and with 0 or 2
			// families it rebuilds. With no colour, 1 family rebuilds and 0 keeps the view.
			if(member.Equals(new(typeof(IColorByVelocity), Subscriptions.PresenceType.Optional)))
				return Color is not null ? typedFamilies.Count != 1 : typedFamilies.Count != 0;

			return false;
		}

		/// <summary>
		/// Slot 0 must be a list of IFamilyFacadeBase or the cast throws InvalidCastException;
		/// FamilyFacadeExtensions.FirstOrDefault picks the one colour that is stored.
		/// </summary>
		private static IProductInstanceDescription CreateFromMembers(Eldeza.ModelsRepository.DataProvider.ProductInstanceId id, System.Collections.Generic.IReadOnlyList<object> members) => new VentilationProductInstanceWithColor
		(
			id,
			global::Eldeza.ModelsRepository.PredefinedFamilies.FamilyFacadeExtensions.FirstOrDefault<IColorByVelocity>((System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.PredefinedFamilies.IFamilyFacadeBase>)members[0 /* IColorByVelocity.Color */])
		);
	}
}
