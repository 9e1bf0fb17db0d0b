/*
 * Describes a product that depends on the absence of a leader template family and on a list of
 * present DWG view template filter families, and registers that shape with
 * GeneratedDescriptionsMap. The static constructor records the two DescriptionMember entries
 * together with CreateFromMembers, which builds an instance from the (FamilyId, Type) pairs
 * supplied for the filter member. NeedRebuild compares the stored filters with a freshly supplied
 * set of families, and Equals compares Id and the filter list in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    /// <summary>
    /// Реализация <see cref="IProductDescriptionForLeadersByLeaderTemplateAdding"/> 
    /// </summary>
    [UsedImplicitly]
    [GeneratedDescriptionImplementation]
    public sealed class ProductDescriptionForLeadersByLeaderTemplateAdding
        : ProductDescriptionBase,
          IProductDescriptionForLeadersByLeaderTemplateAdding
    {
        /// <summary>
        /// .ctor 
        /// </summary>
        public ProductDescriptionForLeadersByLeaderTemplateAdding(
            RepositoryObjectId id,
            IReadOnlyList<Presence<IDwgViewTemplateFamilyFilter>> FamilyFilters)
            : base(id)
        {
            this.FamilyFilters = FamilyFilters;
        }

        /// <summary>
        /// Имеет отсутствующее семейство шаблонов выносных надписей
        /// </summary>
        public Absence<ILeaderTemplate> LeaderTemplateProductAbsence =>
            Absence<ILeaderTemplate>.Instance;

        /// <summary>
        /// Присутствующие семейства фильтра видов DWG
        /// </summary>
        public IReadOnlyList<Presence<IDwgViewTemplateFamilyFilter>> FamilyFilters { get; }

        /// <inheritdoc />
        static ProductDescriptionForLeadersByLeaderTemplateAdding()
        {
            // Member list registered for this description: the leader template is declared absent
            // and the filter families are declared as NonCustomFamilies. NeedRebuild compares
            // against these exact DescriptionMember values, so a change here must be mirrored
            // there.
            var familyMembers = new[]
            {
                new DescriptionMember(typeof(ILeaderTemplate), PresenceType.Absence),
                new DescriptionMember(typeof(IDwgViewTemplateFamilyFilter), PresenceType.NonCustomFamilies),
            };

            // Registers the description under its interface type. This runs when the runtime first
            // initializes this class, so the entry is added on first use of the type rather than
            // when the assembly loads.
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(
                typeof(IProductDescriptionForLeadersByLeaderTemplateAdding),
                new ProductDescriptionInfo(familyMembers, CreateFromMembers));
        }

        /// <inheritdoc />
        public bool Equals(
            ProductDescriptionForLeadersByLeaderTemplateAdding?
                other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (GetType() != other.GetType())
                return false;

            // SequenceEqual compares filters position by position, so the same filters in a
            // different order make two descriptions unequal.
            return
                Id.Equals(other.Id) && FamilyFilters
                    .SequenceEqual(other.FamilyFilters);
        }

        /// <inheritdoc />
        public override bool Equals(object?
            obj)
        {
            return Equals(obj as
                ProductDescriptionForLeadersByLeaderTemplateAdding);
        }

        /// <inheritdoc />
        public bool NeedRebuild(DescriptionMember member,
            ReadOnlySet<ValueTuple<FamilyId, Type>> typedFamilies)
        {
            // The absent leader template has no stored state to compare, so it never triggers a
            // rebuild.
            if (member.Equals(
                    new DescriptionMember(typeof(ILeaderTemplate), PresenceType.Absence)))
                return false; // dependency with absent family

            if (member.Equals(new DescriptionMember(typeof(IDwgViewTemplateFamilyFilter),
                    PresenceType
                        .NonCustomFamilies)))
            {
                // A different number of families means a filter was added or removed. Otherwise
                // the loop pairs each set entry, in the set's enumeration order, with the filter
                // at the same index and compares only FamilyId; the Type component is ignored.
                if (FamilyFilters.Count != typedFamilies.Count)
                    return true;

                var i = 0;
                foreach (var (id, _) in typedFamilies)
                {
                    // Example: the stored filters are [A, B]. A set enumerating A then B returns
                    // false, while one enumerating B then A returns true at i = 0.
                    if (FamilyFilters[i].Id != id)
                        return true;

                    i++;
                }
                // Reached only when the counts match and every id matched at its position.
                return false;
            }

            // Any member not declared for this description never triggers a rebuild.
            return false;
        }

        // ReSharper disable once InconsistentNaming
        static IProductDescription CreateFromMembers(
            RepositoryObjectId
                id,
            IReadOnlyList<object> members)
        {
            // members[0] must be a list of (FamilyId, Type) pairs, or the cast throws
            // InvalidCastException. Each pair becomes a Presence with the same id and type,
            // collected into a new List.
            return new ProductDescriptionForLeadersByLeaderTemplateAdding(id,
                ((IReadOnlyList<ValueTuple<FamilyId, Type>>)members[0])
                .Select(idWithType =>
                    new Presence<IDwgViewTemplateFamilyFilter>(idWithType
                        .Item1,
                        idWithType
                            .Item2)).ToList());
        }
    }
}
