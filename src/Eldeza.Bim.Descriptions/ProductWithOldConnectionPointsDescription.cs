/*
 * Describes a product by a name value and an ordered list of space connection presences. The
 * static constructor registers this two-member layout and its factory. CreateFromMembers then
 * turns the raw member list, taken in that same order, into the name and a fresh list of Presence
 * objects. Equality compares Id, name and connections in order. NeedRebuild checks whether a new
 * set of connection families still lines up, position by position, with the stored list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class ProductWithOldConnectionPointsDescription : ProductDescriptionBase, IProductWithOldConnectionPointsDescription, IEquatable<ProductWithOldConnectionPointsDescription>, INeedRebuildProvider
    {
        public ProductWithOldConnectionPointsDescription(RepositoryObjectId id, IProductName Name, IReadOnlyList<Presence<ISpaceConnection>> Connections) : base(id)
        {
            this.Name = Name;
            this.Connections = Connections;
        }
        
        public IProductName Name { get; }

        public IReadOnlyList<Presence<ISpaceConnection>> Connections { get; }

        static ProductWithOldConnectionPointsDescription()
        {
            // The entry order sets the indices for CreateFromMembers: the name is at 0 and the
            // connection collection is at 1.
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IProductWithOldConnectionPointsDescription), new ProductDescriptionInfo(
                new[]
                {
                    new DescriptionMember(typeof(IProductName), PresenceType.Value),
                    new DescriptionMember(typeof(ISpaceConnection), PresenceType.PresenceCollection)
                },
                CreateFromMembers));
        }

        public bool Equals(ProductWithOldConnectionPointsDescription? other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (this.GetType() != other.GetType())
                return false;

            // SequenceEqual makes order matter, so the same presences in a different order are
            // unequal.
            return Id.Equals(other.Id) && Name.Equals(other.Name) && Connections.SequenceEqual(other.Connections);
        }

        public override bool Equals(object? obj) => Equals(obj as ProductWithOldConnectionPointsDescription);

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId,Type)> typedFamilies)
        {
            if (member.Equals(new DescriptionMember(typeof(IProductName), PresenceType.Value)))
            {
                // A change to the name value is never reported as needing a rebuild.
                return false;
            }
            else if (member.Equals(new DescriptionMember(typeof(ISpaceConnection), PresenceType.PresenceCollection)))
            {
                // A count mismatch, such as two stored connections against three families, asks
                // for a rebuild without walking the set.
                if (Connections.Count != typedFamilies.Count) return true;
                int i = 0;
                // Positions are paired with the set's enumeration order. For stored ids [A, B] and
                // families enumerated as A then C, index 0 matches and index 1 differs, so the
                // result is true. The same ids enumerated in another order also give true.
                foreach ((FamilyId Id, Type Type) data in typedFamilies)
                {
                    // Only Id is checked, not Type.
                    if (Connections[i].Id != data.Id) return true;
                    i++;
                }
                return false;
            }
            return false;
        }

        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            // members[1] must be an IReadOnlyList of (FamilyId, Type) tuples. Each tuple becomes a
            // Presence, and ToList copies them into a new list that this description keeps.
            return new ProductWithOldConnectionPointsDescription(id,
                (IProductName)members[0],
                ((IReadOnlyList<(FamilyId,Type)>)members[1]).Select(idWithType => new Presence<ISpaceConnection>(idWithType.Item1, idWithType.Item2)).ToList()
                );
        }

    }
}
