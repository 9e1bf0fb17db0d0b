/*
 * Wraps the presence of exactly one leader template family as a product description. Its single
 * member is registered as Required and arrives as a (FamilyId, Type) tuple, not as a facade
 * object. CreateFromMembers turns that tuple into a Presence<ILeaderTemplate>. NeedRebuild
 * compares the families now found against the stored presence Id.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class LeaderTemplateProductDescription : ProductDescriptionBase, ILeaderTemplateProductDescription, IEquatable<LeaderTemplateProductDescription>, INeedRebuildProvider
    {
        static LeaderTemplateProductDescription()
        {
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(
                typeof(ILeaderTemplateProductDescription),
                new ProductDescriptionInfo(new[]
                    {
                        new DescriptionMember(typeof(ILeaderTemplate), PresenceType.Required)
                    },
                    CreateFromMembers));
        }

        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            // members[0] is unboxed as a (FamilyId, Type) tuple, whose Item1 and Item2 become the
            // family id and type of the presence. A slot of another type throws
            // InvalidCastException.
            return new LeaderTemplateProductDescription(
                id,
                new Presence<ILeaderTemplate>((((FamilyId, Type))members[0]).Item1, (((FamilyId, Type))members[0]).Item2)
            );
        }

        public LeaderTemplateProductDescription(
            RepositoryObjectId id,
            Presence<ILeaderTemplate> LeaderTemplateProductPresence)
        : base(id)
        {
            this.LeaderTemplateProductPresence = LeaderTemplateProductPresence;
        }

        public Presence<ILeaderTemplate> LeaderTemplateProductPresence { get; }

        public bool Equals(LeaderTemplateProductDescription? other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (this.GetType() != other.GetType())
                return false;

            return
                this.Id.Equals(other.Id) &&
                this.LeaderTemplateProductPresence.Equals(other.LeaderTemplateProductPresence);
        }

        public override bool Equals(object? obj) => Equals(obj as LeaderTemplateProductDescription);


        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
            // Any number of families other than exactly one gives true, for example 0 or 2 found.
            if (member.Equals(new DescriptionMember(typeof(ILeaderTemplate), PresenceType.Required)))
            {
                if (typedFamilies.Count != 1)
                    return true;

                // With one family found, only its id is compared and its Type is ignored. For
                // example, with stored id A, finding (A, T2) gives false while finding (B, T1)
                // gives true.
                var (FamilyId, Type) = typedFamilies.Single();

                if (this.LeaderTemplateProductPresence.Id != FamilyId)
                    return true;

                return false;
            }

            // Members other than the leader template give false.
            return false;
        }
    }
}
