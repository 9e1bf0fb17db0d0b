/*
 * Implements IViewWithSpecificationOrderDescription as an immutable view description. It is built
 * from one required specification order and two optional single values, a specification type and
 * an equipment types order. The static constructor registers the interface with three members, the
 * first Definitely present and the other two Maybe, plus the CreateFromMembers factory, which maps
 * them by position onto the constructor. Equals compares id, view type and all three values,
 * accepting null for the two optional ones. NeedRebuild compares how many families were found for
 * an optional member with whether a value is currently held.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class ViewWithSpecificationOrderDescription : ViewDescriptionBase,
                                                                IViewWithSpecificationOrderDescription,
                                                                IViewDescription,
                                                                IEquatable<ViewWithSpecificationOrderDescription>,
                                                                INeedRebuildProvider
    {
        static ViewWithSpecificationOrderDescription()
        {
            // Positions here fix the indexes in members: 0 is the specification order, 1 the
            // specification type list and 2 the equipment types order list.
            GeneratedDescriptionsMap<ViewDescriptionInfo>.AddDescription(
                                                              typeof(IViewWithSpecificationOrderDescription),
                                                              new ViewDescriptionInfo(new[]
                                                                                      {
                                                                                          new DescriptionMember(typeof(ISpecificationOrder),
                                                                                                                PresenceType.Definitely),
                                                                                          new DescriptionMember(typeof(ISpecificationType),
                                                                                                                PresenceType.Maybe),
                                                                                          new DescriptionMember(typeof(ISpecificationEquipmentTypesOrder),
                                                                                                                PresenceType.Maybe),
                                                                                      },
                                                                                      CreateFromMembers));
        }

        public ViewWithSpecificationOrderDescription(
            RepositoryObjectId id,
            Type viewType,
            ISpecificationOrder SpecificationOrder,
            ISpecificationType SpecificationType,
            ISpecificationEquipmentTypesOrder EquipmentTypesOrder) : base(id,
                                                                          viewType)
        {
            this.SpecificationOrder = SpecificationOrder;
            // The two optional values may be null. SpecificationOrder is dereferenced in Equals,
            // so it must not be null.
            this.SpecificationType = SpecificationType;
            this.EquipmentTypesOrder = EquipmentTypesOrder;
        }

        public ISpecificationOrder SpecificationOrder { get; }

        public ISpecificationType SpecificationType { get; }

        public ISpecificationEquipmentTypesOrder EquipmentTypesOrder { get; }

        public bool Equals(ViewWithSpecificationOrderDescription other)
        {
            if(other is null) return false;
            if(ReferenceEquals(this,
                               other)) return true;
            // SpecificationOrder uses its own Equals. The two optional values go through static
            // object.Equals, where two nulls count as equal and a null against a value counts as
            // unequal.
            return GetType() == other.GetType() &&
                   Id.Equals(other.Id) &&
                   ViewType == other.ViewType &&
                   SpecificationOrder.Equals(other.SpecificationOrder) &&
                   Equals(SpecificationType,
                          other.SpecificationType) &&
                   Equals(EquipmentTypesOrder,
                          other.EquipmentTypesOrder);
        }

        public override bool Equals(object obj) { return Equals(obj as ViewWithSpecificationOrderDescription); }

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
            // The Definitely member always yields false.
            if(member.Equals(new(typeof(ISpecificationOrder),
                                 PresenceType.Definitely)))
            {
                return default;
            }

            if(member.Equals(new(typeof(ISpecificationType),
                                 PresenceType.Maybe)))
            {
                // A held type needs exactly one found family and a null type needs none. Held with
                // 0 or 2 found gives true, null with 1 found gives true, and held with 1 found
                // gives false even when that family differs, since only counts are compared.
                return SpecificationType is not null && typedFamilies.Count is not 1 ||
                       SpecificationType is null && typedFamilies.Count is not 0;
            }

            if(member.Equals(new(typeof(ISpecificationEquipmentTypesOrder),
                                 PresenceType.Maybe)))
            {
                // The same count rule as for the type: a held value with 0 or 2 found gives true
                // and with 1 gives false; a null value with any nonzero count gives true.
                return EquipmentTypesOrder is not null && typedFamilies.Count is not 1 ||
                       EquipmentTypesOrder is null && typedFamilies.Count is not 0;
            }

            // Members not registered above yield false.
            return default;
        }

        /// <summary>
        /// members[0] is cast directly to ISpecificationOrder. members[1] and members[2] are cast
        /// to family lists and reduced through FirstOrDefault with the wanted type to one value
        /// each, which the constructor accepts as null. A member of the wrong shape makes the
        /// explicit casts throw InvalidCastException.
        /// </summary>
        private static IViewDescription CreateFromMembers(
            RepositoryObjectId id,
            Type viewType,
            IReadOnlyList<object> members) { return new ViewWithSpecificationOrderDescription(id, viewType, (ISpecificationOrder)members[0], ((IReadOnlyList<IFamilyFacadeBase>)members[1]).FirstOrDefault<ISpecificationType>(), ((IReadOnlyList<IFamilyFacadeBase>)members[2]).FirstOrDefault<ISpecificationEquipmentTypesOrder>()); }
    }
}
