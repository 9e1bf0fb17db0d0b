/*
 * Describes a product by a name value and an ordered list of space mesh presences. The static
 * constructor registers the name-then-meshes layout and CreateFromMembers, which converts a raw
 * member list in that order into the stored properties. Equals compares Id, name and the mesh list
 * in sequence. NeedRebuild asks for a rebuild only when the mesh families no longer match the
 * stored meshes in count or in per-position id.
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
    public sealed class ProductWithOldMeshesDescription : ProductDescriptionBase, IProductWithOldMeshesDescription, IEquatable<ProductWithOldMeshesDescription>, INeedRebuildProvider
    {
        public ProductWithOldMeshesDescription(RepositoryObjectId id, IProductName Name, IReadOnlyList<Presence<ISpaceMesh>> Meshes) : base(id)
        {
            this.Name = Name;
            this.Meshes = Meshes;
        }
        
        public IProductName Name { get; }

        public IReadOnlyList<Presence<ISpaceMesh>> Meshes { get; }

        static ProductWithOldMeshesDescription()
        {
            // The factory reads the name from index 0 and the mesh tuples from index 1, matching
            // this order.
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IProductWithOldMeshesDescription), new ProductDescriptionInfo(
                new[]
                {
                    new DescriptionMember(typeof(IProductName), PresenceType.Value),
                    new DescriptionMember(typeof(ISpaceMesh), PresenceType.PresenceCollection)
                },
                CreateFromMembers));
        }

        public bool Equals(ProductWithOldMeshesDescription? other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (this.GetType() != other.GetType())
                return false;

            // Meshes are compared in order, so a reordered list of equal presences is unequal.
            return Id.Equals(other.Id) && Name.Equals(other.Name) && Meshes.SequenceEqual(other.Meshes);
        }

        public override bool Equals(object? obj) => Equals(obj as ProductWithOldMeshesDescription);

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId,Type)> typedFamilies)
        {
            if (member.Equals(new DescriptionMember(typeof(IProductName), PresenceType.Value)))
            {
                // The name is a plain value member, so a change to it never triggers a rebuild
                // here.
                return false;
            }
            else if (member.Equals(new DescriptionMember(typeof(ISpaceMesh), PresenceType.PresenceCollection)))
            {
                // Differing sizes, for example three stored meshes against an empty set, return
                // true immediately. This check also keeps the indexer below within range.
                if (Meshes.Count != typedFamilies.Count) return true;
                int i = 0;
                // The stored list is walked in step with the set's enumeration. Stored ids [M1,
                // M2] against families enumerated as M1, M2 give false, while M2, M1 give true.
                foreach ((FamilyId Id, Type Type) data in typedFamilies)
                {
                    if (Meshes[i].Id != data.Id) return true;
                    i++;
                }
                // Reached only when every position matched by id, because the Type of each family
                // is not compared.
                return false;
            }
            return false;
        }

        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            // The cast to IReadOnlyList<(FamilyId,Type)> throws InvalidCastException if members[1]
            // has another shape. Select and ToList build a new list of Presence<ISpaceMesh>.
            return new ProductWithOldMeshesDescription(id,
                (IProductName)members[0],
                ((IReadOnlyList<(FamilyId,Type)>)members[1]).Select(idWithType => new Presence<ISpaceMesh>(idWithType.Item1, idWithType.Item2)).ToList()
                );
        }

    }
}
