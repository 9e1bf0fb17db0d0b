/*
 * Describes a product that is backed by exactly one system and must have no non-model product, and
 * registers that shape with a factory that rebuilds it from member values. The static constructor
 * lists the system as mandatory at index 0 and the non-model product as a required absence at
 * index 1. CreateFromMembers reads only index 0. Equality uses the id and the system presence, and
 * NeedRebuild reacts only to changes in the system's family.
 */
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System;
using System.Collections.Generic;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class ProductWithSystemDescription : ProductDescriptionBase, IProductWithSystemDescription, IEquatable<ProductWithSystemDescription>, INeedRebuildProvider
    {
        static ProductWithSystemDescription()
        {
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(
                typeof(IProductWithSystemDescription),
                new ProductDescriptionInfo(
                    new[]
                    {
                        new DescriptionMember(typeof(ISystem), PresenceType.Mandatory),
                        new DescriptionMember(typeof(INonModelProduct), PresenceType.RequiredAbsence),
                    },
                    CreateFromMembers));
        }

        public ProductWithSystemDescription(RepositoryObjectId id, Presence<ISystem> SystemPresence)
            : base(id)
        {
            this.SystemPresence = SystemPresence;
        }

        public Presence<ISystem> SystemPresence { get; }
        /// <summary>
        /// The absence carries no per-instance data, so every instance returns the shared Instance,
        /// and Equals leaves it out.
        /// </summary>
        public Absence<INonModelProduct> NonModelProductAbsence => Absence<INonModelProduct>.Instance;

        public bool Equals(ProductWithSystemDescription other)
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
                && SystemPresence.Equals(other.SystemPresence);
        }

        public override bool Equals(object obj) => Equals(obj as ProductWithSystemDescription);

        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            // members[0] is a boxed (FamilyId, Type) pair. The absence member needs no value, so
            // index 1 is not read.
            return new ProductWithSystemDescription(
                id,
                new Presence<ISystem>(((ValueTuple<FamilyId, Type>)members[0]).Item1, ((ValueTuple<FamilyId, Type>)members[0]).Item2));
        }

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
            if(member.Equals(new DescriptionMember(typeof(ISystem), PresenceType.Mandatory)))
            {
                // Zero or several found system families force a rebuild. With exactly one family,
                // only a changed id does, so a family whose id matches but whose type differs
                // keeps the description.
                if(typedFamilies.Count != 1)
                {
                    return true;
                }
                if(SystemPresence.Id != typedFamilies.Single().Item1)
                {
                    return true;
                }

                return false;
            }
            // The required-absence member has no check of its own and falls through to false, as
            // does any member that matches neither check.
            if(member.Equals(new DescriptionMember(typeof(INonModelProduct), PresenceType.RequiredAbsence)))
            {}
            return false;
        }
    }
}
