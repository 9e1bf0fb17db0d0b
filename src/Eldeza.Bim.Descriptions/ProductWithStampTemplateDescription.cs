/*
 * Describes a product that has one stamp template, a product name and a list of table-template
 * roots, and registers that shape so that member values can be turned back into an instance. The
 * static constructor records three members with their presence kinds and gives CreateFromMembers
 * as the factory. The factory reads the member list by the same positions. Equals compares the id
 * and all three values. NeedRebuild tells, per member, whether a newly found set of typed families
 * no longer matches the stored values.
 */
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Tables;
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
    public sealed class ProductWithStampTemplateDescription : ProductDescriptionBase, IProductWithStampTemplateDescription, IEquatable<ProductWithStampTemplateDescription>, INeedRebuildProvider
    {
        static ProductWithStampTemplateDescription()
        {
            // The order of this member array fixes the indices that CreateFromMembers reads: the
            // stamp template is at 0, the name at 1 and the table templates at 2.
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(
                typeof(IProductWithStampTemplateDescription),
                new ProductDescriptionInfo(
                    new[]
                    {
                        new DescriptionMember(typeof(IStampTemplate), PresenceType.Mandatory),
                        new DescriptionMember(typeof(IProductName), PresenceType.ConflictingChoice),
                        new DescriptionMember(typeof(ITableTemplate), PresenceType.ConflictResolver)
                    },
                    CreateFromMembers));
        }

        public ProductWithStampTemplateDescription(
            RepositoryObjectId id, 
            Presence<IStampTemplate> StampTemplatePresence, 
            IProductName Name, 
            IReadOnlyList<ITableTemplate> Roots)
            : base(id)
        {
            this.StampTemplatePresence = StampTemplatePresence;
            this.Name = Name;
            this.Roots = Roots;
        }

        public Presence<IStampTemplate> StampTemplatePresence { get; }
        public IProductName Name { get; }
        public IReadOnlyList<ITableTemplate> Roots { get; }

        public bool Equals(ProductWithStampTemplateDescription other)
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

            // Roots is compared element by element in order, so the same templates in a different
            // order make the two descriptions unequal.
            return this.Id.Equals(other.Id)
                && StampTemplatePresence.Equals(other.StampTemplatePresence)
                && Name.Equals(other.Name)
                && Roots.SequenceEqual(other.Roots);
        }

        public override bool Equals(object obj) => Equals(obj as ProductWithStampTemplateDescription);

        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            // members[0] arrives as a boxed (FamilyId, Type) pair and is unboxed once for each
            // field. members[2] arrives as a list of family facades, and each one is cast to
            // ITableTemplate.
            return new ProductWithStampTemplateDescription(
                id,
                new Presence<IStampTemplate>(((ValueTuple<FamilyId, Type>)members[0]).Item1, ((ValueTuple<FamilyId, Type>)members[0]).Item2),
                (IProductName) members[1],
                ((IReadOnlyList<IFamilyFacadeBase>)members[2]).Cast<ITableTemplate>());
        }
        
        /// <summary>
        /// Returns true when the typed families now found for member differ from what this
        /// description holds. A member that matches none of the three checks returns false.
        /// </summary>
        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
            if(member.Equals(new DescriptionMember(typeof(IStampTemplate), PresenceType.Mandatory)))
            {
                // The mandatory stamp template needs exactly one family. Zero families or two
                // families both force a rebuild, and with one family a differing id also does.
                if(typedFamilies.Count != 1)
                {
                    return true;
                }
                if(StampTemplatePresence.Id != typedFamilies.Single().Item1)
                {
                    return true;
                }

                return false;
            }
            if(member.Equals(new DescriptionMember(typeof(IProductName), PresenceType.ConflictingChoice)))
            {
                // A change to the name never forces a rebuild here.
                return false;
            }
            if(member.Equals(new DescriptionMember(typeof(ITableTemplate), PresenceType.ConflictResolver)))
            {
                // Only an empty set together with an empty Roots keeps the description. For
                // example, one found family with no Roots returns true, and so do no families with
                // two Roots.
                if(typedFamilies.Count != 0 || Roots.Count != 0)
                {
                    return true;
                }

                return false;
            }

            return false;
        }
    }
}
