/*
 * Describes a product that sits on exactly one level and has no non-model product, storing the
 * level as a Presence that carries a family id and type. The static constructor registers this
 * two-member layout and the CreateFromMembers factory under the IProductWithLevelDescription
 * interface type, so the raw member list the factory receives follows that order. Equality uses
 * the base Id and the level presence. NeedRebuild reports whether a new set of level families
 * still matches the stored one.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class ProductWithLevelDescription : ProductDescriptionBase, IProductWithLevelDescription, IEquatable<ProductWithLevelDescription>, INeedRebuildProvider
    {
        public ProductWithLevelDescription(RepositoryObjectId id, Presence<ILevel> LevelPresence) : base(id)
        {
            this.LevelPresence = LevelPresence;
        }
        
        public Presence<ILevel> LevelPresence { get; }

        /// <summary>
        /// Every instance returns the same shared Instance, so it carries no per-object state and
        /// is left out of Equals.
        /// </summary>
        public Absence<INonModelProduct> NonModelProductAbsence => Absence<INonModelProduct>.Instance;
        
        static ProductWithLevelDescription()
        {
            // The order of the entries fixes the indices CreateFromMembers reads: the level is at
            // index 0, and the absence entry has no value the factory uses.
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IProductWithLevelDescription), new ProductDescriptionInfo(
                new[]
                {
                    new DescriptionMember(typeof(ILevel), PresenceType.Presence),
                    new DescriptionMember(typeof(INonModelProduct), PresenceType.Absence)
                },
                CreateFromMembers));
        }

        public bool Equals(ProductWithLevelDescription? other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (this.GetType() != other.GetType())
                return false;

            return Id.Equals(other.Id) && LevelPresence.Equals(other.LevelPresence);
        }

        public override bool Equals(object? obj) => Equals(obj as ProductWithLevelDescription);

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId,Type)> typedFamilies)
        {
            // A new DescriptionMember is built on each call and matched by Equals against the type
            // and presence kind registered in the static constructor.
            if (member.Equals(new DescriptionMember(typeof(ILevel), PresenceType.Presence)))
            {
                // Any count other than one, including an empty set, cannot match a single stored
                // level, so a rebuild is requested.
                if (typedFamilies.Count != 1) return true;
                (FamilyId Id, Type Type) data = typedFamilies.Single();
                // Only the family id is compared, so the same id with a different Type still
                // returns false.
                if (LevelPresence.Id != data.Id) return true;
                return false;
            }
            else if (member.Equals(new DescriptionMember(typeof(INonModelProduct), PresenceType.Absence)))
            {
                return false;
            }
            // Members outside the registered layout never request a rebuild.
            return false;
        }

        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            // members[0] must be a boxed (FamilyId, Type) tuple, and any other shape throws
            // InvalidCastException. The tuple is unboxed once for each item.
            return new ProductWithLevelDescription(id, new Presence<ILevel>((((FamilyId, Type))members[0]).Item1, (((FamilyId, Type))members[0]).Item2));
        }

    }
}
