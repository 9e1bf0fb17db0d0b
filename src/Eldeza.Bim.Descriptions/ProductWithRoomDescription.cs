/*
 * Describes a product placed in exactly one room and having no non-model product, storing the room
 * as a Presence with a family id and type. The static constructor registers the room-then-absence
 * layout with CreateFromMembers, which builds the presence from the first raw member. Equality
 * uses Id and the room presence. NeedRebuild asks for a rebuild when the incoming room families
 * are not exactly the one stored room.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class ProductWithRoomDescription : ProductDescriptionBase, IProductWithRoomDescription, IEquatable<ProductWithRoomDescription>, INeedRebuildProvider
    {
        public ProductWithRoomDescription(RepositoryObjectId id, Presence<IRoom> RoomPresence) : base(id)
        {
            this.RoomPresence = RoomPresence;
        }
        
        public Presence<IRoom> RoomPresence { get; }

        /// <summary>
        /// This is a single shared value, identical for all instances, which is why Equals ignores
        /// it.
        /// </summary>
        public Absence<INonModelProduct> NonModelProductAbsence => Absence<INonModelProduct>.Instance;
        
        static ProductWithRoomDescription()
        {
            // The room entry comes first, so the factory finds the room tuple at members[0].
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IProductWithRoomDescription), new ProductDescriptionInfo(
                new[]
                {
                    new DescriptionMember(typeof(IRoom), PresenceType.Presence),
                    new DescriptionMember(typeof(INonModelProduct), PresenceType.Absence)
                },
                CreateFromMembers));
        }

        public bool Equals(ProductWithRoomDescription? other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (this.GetType() != other.GetType())
                return false;

            // Two descriptions with the same Id but different rooms compare unequal.
            return Id.Equals(other.Id) && RoomPresence.Equals(other.RoomPresence);
        }

        public override bool Equals(object? obj) => Equals(obj as ProductWithRoomDescription);

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId,Type)> typedFamilies)
        {
            if (member.Equals(new DescriptionMember(typeof(IRoom), PresenceType.Presence)))
            {
                // Zero rooms, or two or more, cannot match the one stored presence, so the result
                // is true.
                if (typedFamilies.Count != 1) return true;
                (FamilyId Id, Type Type) data = typedFamilies.Single();
                // The comparison is by family id alone. A family with the stored id but another
                // Type returns false.
                if (RoomPresence.Id != data.Id) return true;
                return false;
            }
            else if (member.Equals(new DescriptionMember(typeof(INonModelProduct), PresenceType.Absence)))
            {
                // The absence member never causes a rebuild, whatever set is passed.
                return false;
            }
            return false;
        }

        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            // members[0] must unbox to (FamilyId, Type), and its two items become the room
            // presence's id and type.
            return new ProductWithRoomDescription(id, new Presence<IRoom>((((FamilyId, Type))members[0]).Item1, (((FamilyId, Type))members[0]).Item2));
        }

    }
}
