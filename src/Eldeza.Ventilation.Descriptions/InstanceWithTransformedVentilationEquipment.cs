/*
 * Pairs the ventilation equipment of one product instance with a single transformation matrix, and
 * registers how that view is assembled. The static constructor adds an entry to
 * GeneratedDescriptionsMap keyed by IInstanceWithTransformedVentilationEquipment. That entry
 * declares a list member and a single member, with CreateFromMembers as the factory. The factory
 * turns the raw member list into typed constructor arguments, Equals compares rebuilt views by id
 * and contents, and NeedRebuild decides for each changed member whether the view must be produced
 * again.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.VentilationData;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Ventilation.Descriptions
{
	/// <summary>
	/// Combines every ventilation equipment entry with the placement matrix of one instance.
	/// </summary>
	[GeneratedDescriptionImplementation]
	public sealed class InstanceWithTransformedVentilationEquipment: ProductInstanceDescriptionBase, IInstanceWithTransformedVentilationEquipment, System.IEquatable<InstanceWithTransformedVentilationEquipment>, INeedRebuildProvider
	{
		public InstanceWithTransformedVentilationEquipment(Eldeza.ModelsRepository.DataProvider.ProductInstanceId id, IReadOnlyList<IVentilationEquipmentForCalculations> VentilationEquipment, IGlobalTransformationMatrix TransformationMatrix): base(id)
		{
			this.VentilationEquipment = VentilationEquipment;
			this.TransformationMatrix = TransformationMatrix;
		}

		public IReadOnlyList<IVentilationEquipmentForCalculations> VentilationEquipment{get;}
		public IGlobalTransformationMatrix TransformationMatrix{get;}

		/// <summary>
		/// Runs once, before the type is first used, so the registration exists only after
		/// something touches this class. The array order fixes the positions CreateFromMembers
		/// reads: equipment at index 0 and matrix at index 1, so reordering one means reordering
		/// the other.
		/// </summary>
		static InstanceWithTransformedVentilationEquipment()
		{
			Subscriptions.GeneratedDescriptionsMap<Subscriptions.InstanceDescriptionInfo>.AddDescription(
				typeof(IInstanceWithTransformedVentilationEquipment),
				new Subscriptions.InstanceDescriptionInfo
				(
					new Subscriptions.DescriptionMember[]
					{
						new Subscriptions.DescriptionMember(typeof(IVentilationEquipmentForCalculations), Subscriptions.PresenceType.Optional),
						new Subscriptions.DescriptionMember(typeof(IGlobalTransformationMatrix), Subscriptions.PresenceType.SingleOptional)
					},
					CreateFromMembers
				)
			);
		}

		public bool Equals(InstanceWithTransformedVentilationEquipment other)
		{
			if(other is null)
				return false;
			if(object.ReferenceEquals(this, other))
				return true;
			if(this.GetType() != other.GetType())
				return false;
			// Equipment lists compare element by element in order, so the same items in a
			// different order are unequal.
			return Id.Equals(other.Id) && VentilationEquipment.SequenceEqual(other.VentilationEquipment) && object.Equals(TransformationMatrix, other.TransformationMatrix);
		}

		/// <summary>
		/// The as cast turns an object of any other type into null, which the typed overload
		/// answers with false.
		/// </summary>
		public override bool Equals(object obj) => Equals(obj as InstanceWithTransformedVentilationEquipment);

		public bool NeedRebuild(Subscriptions.DescriptionMember member, Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<(Eldeza.ModelsRepository.DataProvider.FamilyId, System.Type)> typedFamilies)
		{
			// Rebuild when any equipment family is now present or when this view already holds
			// equipment; only when both are empty, for example 0 families and 0 items, is the view
			// kept.
			if(member.Equals(new(typeof(IVentilationEquipmentForCalculations), Subscriptions.PresenceType.Optional)))
				return typedFamilies.Count != 0 || VentilationEquipment.Count != 0;

			// Matrix changes alone never require a rebuild.
			if(member.Equals(new(typeof(IGlobalTransformationMatrix), Subscriptions.PresenceType.SingleOptional)))
				return false;

			// A member other than the two declared in the static constructor never causes a
			// rebuild.
			return false;
		}

		/// <summary>
		/// Slot 0 must hold an IReadOnlyList of IFamilyFacadeBase, and slot 1 an
		/// IGlobalTransformationMatrix or null; any other object makes the explicit cast throw
		/// InvalidCastException. A null in slot 1 passes through the cast and leaves
		/// TransformationMatrix null.
		/// </summary>
		private static IProductInstanceDescription CreateFromMembers(Eldeza.ModelsRepository.DataProvider.ProductInstanceId id, System.Collections.Generic.IReadOnlyList<object> members) => new InstanceWithTransformedVentilationEquipment
		(
			id,
			global::Eldeza.ModelsRepository.PredefinedFamilies.FamilyFacadeExtensions.Cast<IVentilationEquipmentForCalculations>((System.Collections.Generic.IReadOnlyList<global::Eldeza.ModelsRepository.PredefinedFamilies.IFamilyFacadeBase>)members[0 /* IVentilationEquipmentForCalculations.VentilationEquipment */]),
			(IGlobalTransformationMatrix)members[1 /* IGlobalTransformationMatrix.TransformationMatrix */]
		);
	}
}
