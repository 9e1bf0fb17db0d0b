/*
 * Describes a product that has a name and an ordered chain of static graphic meshes, and registers
 * that shape so that member values can be turned back into an instance. The static constructor
 * registers the two members with CreateFromMembers as the factory, and the factory reads them by
 * the same positions. Equals compares the id, the name and the meshes in order. NeedRebuild checks
 * whether the families found for the chain still match the stored meshes one for one.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System.Linq;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class ProductWithStaticGraphicDescription : ProductDescriptionBase, IProductWithStaticGraphicDescription, IEquatable<ProductWithStaticGraphicDescription>, INeedRebuildProvider
    {
        static ProductWithStaticGraphicDescription()
        {
            // The name sits at index 0 and the graphic chain at index 1, matching the reads in
            // CreateFromMembers.
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(
                typeof(IProductWithStaticGraphicDescription),
                new ProductDescriptionInfo(
                    new[]
                    {
                        new DescriptionMember(typeof(IProductName), PresenceType.ConflictingChoice),
                        new DescriptionMember(typeof(IStaticGraphicBase), PresenceType.Chain)
                    },
                    CreateFromMembers));
        }

        public ProductWithStaticGraphicDescription(
            RepositoryObjectId id, 
            IProductName Name, 
            IReadOnlyList<Presence<IStaticGraphicBase>> Meshes)
            : base(id)
        {
            this.Name = Name;
            this.Meshes = Meshes;
        }

        public IProductName Name { get; }
        public IReadOnlyList<Presence<IStaticGraphicBase>> Meshes { get; }

        public bool Equals(ProductWithStaticGraphicDescription other)
        {
            if (other is null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            if (GetType() != other.GetType())
            {
                return false;
            }

            return this.Id.Equals(other.Id)
                && Name.Equals(other.Name)
                && Meshes.SequenceEqual(other.Meshes);
        }

        public override bool Equals(object obj) => Equals(obj as ProductWithStaticGraphicDescription);

        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            // The chain arrives as a list of (FamilyId, Type) pairs. Each pair is turned into a
            // Presence and copied into a new list in the same order.
            return new ProductWithStaticGraphicDescription(
                id,
                (IProductName) members[0],
                ((IReadOnlyList<(FamilyId, Type)>)members[1]).Select(idWithType => new Presence<IStaticGraphicBase>(idWithType.Item1, idWithType.Item2)).ToList());
        }
        
        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
            if(member.Equals(new DescriptionMember(typeof(IProductName), PresenceType.ConflictingChoice)))
            {
                // The name never triggers a rebuild. Members that match neither check also fall
                // through to false at the end.
                return false;
            }
            if(member.Equals(new DescriptionMember(typeof(IStaticGraphicBase), PresenceType.Chain)))
            {
                // Any difference in length forces a rebuild before the positional loop runs, which
                // also keeps Meshes[i] within range.
                if (Meshes.Count != typedFamilies.Count)
                {
                    return true;
                }
                // Ids are matched by position, so the set's enumeration order must line up with
                // Meshes. For example, Meshes [A, B] against a set that yields B and then A
                // returns true, even though the same families are present.
                var i = 0;
                foreach (var idWithType in typedFamilies)
                {
                    if (Meshes[i++].Id != idWithType.Item1)
                    {
                        return true;
                    }
                }

                return false;
            }
            return false;
        }
    }
}
