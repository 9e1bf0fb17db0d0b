/*
 * Declares three product-description shapes. Each is an interface paired with a sealed class that
 * holds the described members as read-only properties. Each class's static constructor registers
 * its interface with `GeneratedDescriptionsMap`, passing a list of `DescriptionMember` entries (a
 * member type plus a presence kind) and the class's `CreateFromMembers` factory. Code holding that
 * map can then build instances from an id and a list of member values. `NeedRebuild` tells a
 * caller whether a given member's current set of typed families no longer matches what the
 * instance holds. `Equals` compares the id and every stored member.
 */
using System.Linq;

namespace Eldeza.Bim.Descriptions
{
    /// <summary>
    /// Contract for a description that requires a leader template and also carries whatever
    /// predefined and custom family facades exist.
    /// </summary>
    [Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.GeneratedDescriptionInterface]
    public interface ILeaderTemplateProductDescriptionWithEveryFamily : Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription
    {
        Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ILeaderTemplate> LeaderTemplateProductPresence { get; }
        System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade> PredefinedFamilies { get; }
        System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ICustomFamilyFacade> CustomFamilies { get; }
    }
    /// <summary>
    /// Holds a leader-template presence plus facade lists for predefined and custom families. It
    /// can be built directly or through the registered factory.
    /// </summary>
    [Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.GeneratedDescriptionImplementationAttribute(typeof(Eldeza.Bim.Descriptions.ILeaderTemplateProductDescriptionWithEveryFamily))]
    public sealed class LeaderTemplateProductDescriptionWithEveryFamily : Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.ProductDescriptionBase, Eldeza.Bim.Descriptions.ILeaderTemplateProductDescriptionWithEveryFamily, System.IEquatable<Eldeza.Bim.Descriptions.LeaderTemplateProductDescriptionWithEveryFamily>, Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.INeedRebuildProvider
    {
        /// <summary>
        /// Stores the references it is given, without null checks. The lists are kept as passed, so
        /// later changes to them by the caller show through these properties.
        /// </summary>
        public LeaderTemplateProductDescriptionWithEveryFamily(Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ILeaderTemplate> LeaderTemplateProductPresence, System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade> PredefinedFamilies, System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ICustomFamilyFacade> CustomFamilies)
            : base(id)
        {
            this.LeaderTemplateProductPresence = LeaderTemplateProductPresence;
            this.PredefinedFamilies = PredefinedFamilies;
            this.CustomFamilies = CustomFamilies;
        }
        public Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ILeaderTemplate> LeaderTemplateProductPresence { get; }
        public System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade> PredefinedFamilies { get; }
        public System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ICustomFamilyFacade> CustomFamilies { get; }
        /// <summary>
        /// Registers three members in this order: leader template as `MandatoryWithType`, then
        /// predefined and custom facades as `AllOptional`. `CreateFromMembers` reads `members[0]`,
        /// `[1]` and `[2]` in the same order, so a change to one needs the matching change in the
        /// other.
        /// </summary>
        static LeaderTemplateProductDescriptionWithEveryFamily()
        {
            Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.GeneratedDescriptionsMap<Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo>.AddDescription(typeof(Eldeza.Bim.Descriptions.ILeaderTemplateProductDescriptionWithEveryFamily), new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo(new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember[] { new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(Eldeza.ModelsRepository.BasicData.ILeaderTemplate), Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.MandatoryWithType), new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade), Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.AllOptional), new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(Eldeza.ModelsRepository.PredefinedFamilies.ICustomFamilyFacade), Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.AllOptional) }, CreateFromMembers));
        }
        /// <summary>
        /// Checks null, then reference identity, then exact runtime type, and only then compares
        /// the data.
        /// </summary>
        public bool Equals(Eldeza.Bim.Descriptions.LeaderTemplateProductDescriptionWithEveryFamily? other)
        {
            if ((object)other == null)
            {
                return false;
            }
            if ((object)this == (object)other)
            {
                return true;
            }
            if (GetType() != other.GetType())
            {
                return false;
            }
            // `SequenceEqual` is order-sensitive and uses each element's `Equals`. Lists holding
            // the same facades in a different order are unequal. Both lists must be non-null,
            // since `SequenceEqual` throws on a null sequence.
            return Id.Equals(other.Id) && LeaderTemplateProductPresence.Equals(other.LeaderTemplateProductPresence) && PredefinedFamilies.SequenceEqual(other.PredefinedFamilies) && CustomFamilies.SequenceEqual(other.CustomFamilies);
        }
        /// <summary>
        /// The `as` cast yields null for any other type, which the typed overload turns into false.
        /// </summary>
        public override bool Equals(object? obj)
        {
            return Equals(obj as Eldeza.Bim.Descriptions.LeaderTemplateProductDescriptionWithEveryFamily);
        }
        /// <summary>
        /// Picks the branch whose registered `DescriptionMember` equals `member` by value. A member
        /// this class did not register falls through to false.
        /// </summary>
        public bool NeedRebuild(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember member, Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<System.ValueTuple<Eldeza.ModelsRepository.DataProvider.FamilyId, System.Type>> typedFamilies)
        {
            if (member.Equals(new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(Eldeza.ModelsRepository.BasicData.ILeaderTemplate), Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.MandatoryWithType)))
            {
                // The mandatory leader template expects exactly one typed family. An empty set or
                // a set of two or more forces a rebuild.
                if (typedFamilies.Count != 1)
                {
                    return true;
                }
                // `Single` cannot throw here because the count was just checked to be 1.
                var typedId = typedFamilies.Single();
                // Only the family id is compared. A matching id with a different `Type` in `Item2`
                // does not trigger a rebuild.
                if (LeaderTemplateProductPresence.Id != typedId.Item1)
                {
                    return true;
                }
                return false;
            }
            else if (member.Equals(new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade), Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.AllOptional)))
            {
                // Returns false only when both the incoming set and the held list are empty. For
                // example, holding 2 facades with an empty set gives true, and holding none with a
                // set of 1 also gives true.
                if (typedFamilies.Count != 0 || PredefinedFamilies.Count != 0)
                {
                    return true;
                }
                return false;
            }
            else if (member.Equals(new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(Eldeza.ModelsRepository.PredefinedFamilies.ICustomFamilyFacade), Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.AllOptional)))
            {
                // Same rule as the predefined branch, applied to the custom facade list.
                if (typedFamilies.Count != 0 || CustomFamilies.Count != 0)
                {
                    return true;
                }
                return false;
            }
            // Reached for any member not registered by this class, which never requests a rebuild.
            return false;
        }
        /// <summary>
        /// Factory handed to the map. `members[0]` must be a boxed `(FamilyId, Type)` tuple, and
        /// `members[1]` and `members[2]` must be `IReadOnlyList&lt;IFamilyFacadeBase&gt;` narrowed
        /// through `FamilyFacadeExtensions.Cast`. Any other runtime type makes the cast throw
        /// `InvalidCastException`.
        /// </summary>
        private static Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription CreateFromMembers(Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, System.Collections.Generic.IReadOnlyList<object> members)
        {
            return new Eldeza.Bim.Descriptions.LeaderTemplateProductDescriptionWithEveryFamily(id, new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ILeaderTemplate>(((System.ValueTuple<Eldeza.ModelsRepository.DataProvider.FamilyId, System.Type>)members[0]).Item1, ((System.ValueTuple<Eldeza.ModelsRepository.DataProvider.FamilyId, System.Type>)members[0]).Item2), Eldeza.ModelsRepository.PredefinedFamilies.FamilyFacadeExtensions.Cast<Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade>((System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.IFamilyFacadeBase>)members[1]), Eldeza.ModelsRepository.PredefinedFamilies.FamilyFacadeExtensions.Cast<Eldeza.ModelsRepository.PredefinedFamilies.ICustomFamilyFacade>((System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.IFamilyFacadeBase>)members[2]));
        }
    }
    /// <summary>
    /// Contract like the one above, but it holds family presences (id plus type) instead of facade
    /// objects.
    /// </summary>
    [Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.GeneratedDescriptionInterface]
    public interface ILeaderTemplateProductDescriptionWithEveryFamilyPresence : Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription
    {
        Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ILeaderTemplate> LeaderTemplateProductPresence { get; }
        System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade>> PredefinedFamilies { get; }
        System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.PredefinedFamilies.ICustomFamilyFacade>> CustomFamilies { get; }
    }
    /// <summary>
    /// Keeps presences for each predefined and custom family. `NeedRebuild` can therefore compare
    /// ids one by one rather than only checking for emptiness.
    /// </summary>
    [Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.GeneratedDescriptionImplementationAttribute(typeof(Eldeza.Bim.Descriptions.ILeaderTemplateProductDescriptionWithEveryFamilyPresence))]
    public sealed class LeaderTemplateProductDescriptionWithEveryFamilyPresence : Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.ProductDescriptionBase, Eldeza.Bim.Descriptions.ILeaderTemplateProductDescriptionWithEveryFamilyPresence, System.IEquatable<Eldeza.Bim.Descriptions.LeaderTemplateProductDescriptionWithEveryFamilyPresence>, Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.INeedRebuildProvider
    {
        /// <summary>
        /// Stores the references as given. The list order matters, because `NeedRebuild` matches it
        /// by position.
        /// </summary>
        public LeaderTemplateProductDescriptionWithEveryFamilyPresence(Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ILeaderTemplate> LeaderTemplateProductPresence, System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade>> PredefinedFamilies, System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.PredefinedFamilies.ICustomFamilyFacade>> CustomFamilies)
            : base(id)
        {
            this.LeaderTemplateProductPresence = LeaderTemplateProductPresence;
            this.PredefinedFamilies = PredefinedFamilies;
            this.CustomFamilies = CustomFamilies;
        }
        public Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ILeaderTemplate> LeaderTemplateProductPresence { get; }
        public System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade>> PredefinedFamilies { get; }
        public System.Collections.Generic.IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.PredefinedFamilies.ICustomFamilyFacade>> CustomFamilies { get; }
        /// <summary>
        /// Registers the leader template as `MandatoryWithType` and both family kinds as
        /// `AllOptionalWithType`. The order matches the indexes read in `CreateFromMembers`.
        /// </summary>
        static LeaderTemplateProductDescriptionWithEveryFamilyPresence()
        {
            Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.GeneratedDescriptionsMap<Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo>.AddDescription(typeof(Eldeza.Bim.Descriptions.ILeaderTemplateProductDescriptionWithEveryFamilyPresence), new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo(new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember[] { new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(Eldeza.ModelsRepository.BasicData.ILeaderTemplate), Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.MandatoryWithType), new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade), Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.AllOptionalWithType), new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(Eldeza.ModelsRepository.PredefinedFamilies.ICustomFamilyFacade), Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.AllOptionalWithType) }, CreateFromMembers));
        }
        /// <summary>
        /// Same equality pattern as the facade variant. Here the list elements are presences,
        /// compared with their own `Equals` in order.
        /// </summary>
        public bool Equals(Eldeza.Bim.Descriptions.LeaderTemplateProductDescriptionWithEveryFamilyPresence? other)
        {
            if ((object)other == null)
            {
                return false;
            }
            if ((object)this == (object)other)
            {
                return true;
            }
            if (GetType() != other.GetType())
            {
                return false;
            }
            return Id.Equals(other.Id) && LeaderTemplateProductPresence.Equals(other.LeaderTemplateProductPresence) && PredefinedFamilies.SequenceEqual(other.PredefinedFamilies) && CustomFamilies.SequenceEqual(other.CustomFamilies);
        }
        public override bool Equals(object? obj)
        {
            return Equals(obj as Eldeza.Bim.Descriptions.LeaderTemplateProductDescriptionWithEveryFamilyPresence);
        }
        /// <summary>
        /// Rebuild check per registered member. The leader branch behaves like the facade variant;
        /// the family branches compare each held id with the incoming set.
        /// </summary>
        public bool NeedRebuild(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember member, Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<System.ValueTuple<Eldeza.ModelsRepository.DataProvider.FamilyId, System.Type>> typedFamilies)
        {
            if (member.Equals(new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(Eldeza.ModelsRepository.BasicData.ILeaderTemplate), Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.MandatoryWithType)))
            {
                // Any count other than one typed family for the mandatory leader template forces a
                // rebuild.
                if (typedFamilies.Count != 1)
                {
                    return true;
                }
                var typedId = typedFamilies.Single();
                // Compares only the id. The type recorded in the presence is not checked against
                // `Item2`.
                if (LeaderTemplateProductPresence.Id != typedId.Item1)
                {
                    return true;
                }
                return false;
            }
            else if (member.Equals(new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade), Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.AllOptionalWithType)))
            {
                // A different count means families were added or removed, so a rebuild is needed
                // before any per-item check.
                if (PredefinedFamilies.Count != typedFamilies.Count)
                {
                    return true;
                }
                // Walks the set in its enumeration order alongside list indexes. For example, a
                // held list with ids [A, B] against a set that enumerates B then A returns true at
                // index 0, even though the same ids are present.
                var index = 0;
                foreach (var typedId in typedFamilies)
                {
                    // Indexing is in range because the counts were checked equal just above.
                    if (PredefinedFamilies[index].Id != typedId.Item1)
                    {
                        return true;
                    }
                    index++;
                }
                return false;
            }
            else if (member.Equals(new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(Eldeza.ModelsRepository.PredefinedFamilies.ICustomFamilyFacade), Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.AllOptionalWithType)))
            {
                // Custom presences follow the same count-then-position rule as predefined ones.
                if (CustomFamilies.Count != typedFamilies.Count)
                {
                    return true;
                }
                // The index tracks the set's enumeration order, as in the predefined branch.
                var index = 0;
                foreach (var typedId in typedFamilies)
                {
                    if (CustomFamilies[index].Id != typedId.Item1)
                    {
                        return true;
                    }
                    index++;
                }
                return false;
            }
            // Members not registered by this class never trigger a rebuild.
            return false;
        }
        /// <summary>
        /// `members[0]` must be a boxed `(FamilyId, Type)` tuple, and `members[1]` and `members[2]`
        /// must be `IReadOnlyList&lt;(FamilyId, Type)&gt;`. Each tuple becomes a `Presence` keeping
        /// input order, and `ToList` materializes the projection once so the properties hold fixed
        /// lists.
        /// </summary>
        private static Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription CreateFromMembers(Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, System.Collections.Generic.IReadOnlyList<object> members)
        {
            return new Eldeza.Bim.Descriptions.LeaderTemplateProductDescriptionWithEveryFamilyPresence(id, new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ILeaderTemplate>(((System.ValueTuple<Eldeza.ModelsRepository.DataProvider.FamilyId, System.Type>)members[0]).Item1, ((System.ValueTuple<Eldeza.ModelsRepository.DataProvider.FamilyId, System.Type>)members[0]).Item2), ((System.Collections.Generic.IReadOnlyList<System.ValueTuple<Eldeza.ModelsRepository.DataProvider.FamilyId, System.Type>>)members[1]).Select(idWithType => new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade>(idWithType.Item1, idWithType.Item2)).ToList(), ((System.Collections.Generic.IReadOnlyList<System.ValueTuple<Eldeza.ModelsRepository.DataProvider.FamilyId, System.Type>>)members[2]).Select(idWithType => new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.PredefinedFamilies.ICustomFamilyFacade>(idWithType.Item1, idWithType.Item2)).ToList());
        }
    }
    /// <summary>
    /// Contract for a description that demands the absence of a template product and carries a
    /// product name.
    /// </summary>
    [Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.GeneratedDescriptionInterface]
    public interface INamedAnyNotTemplateProductDescription : Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription
    {
        Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Absence<Eldeza.ModelsRepository.BasicData.ITemplateProduct> TemplateProductAbsence { get; }
        Eldeza.ModelsRepository.BasicData.IProductName Name { get; }
    }
    /// <summary>
    /// Holds only the name. The template-product absence is a fixed marker, not stored data.
    /// </summary>
    [Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.GeneratedDescriptionImplementationAttribute(typeof(Eldeza.Bim.Descriptions.INamedAnyNotTemplateProductDescription))]
    public sealed class NamedAnyNotTemplateProductDescription : Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.ProductDescriptionBase, Eldeza.Bim.Descriptions.INamedAnyNotTemplateProductDescription, System.IEquatable<Eldeza.Bim.Descriptions.NamedAnyNotTemplateProductDescription>, Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.INeedRebuildProvider
    {
        /// <summary>
        /// Takes no absence argument, because `TemplateProductAbsence` always returns the shared
        /// instance.
        /// </summary>
        public NamedAnyNotTemplateProductDescription(Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, Eldeza.ModelsRepository.BasicData.IProductName Name)
            : base(id)
        {
            this.Name = Name;
        }
        /// <summary>
        /// Returns the same `Absence.Instance` on every call, so it carries no per-object state.
        /// </summary>
        public Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Absence<Eldeza.ModelsRepository.BasicData.ITemplateProduct> TemplateProductAbsence => Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Absence<Eldeza.ModelsRepository.BasicData.ITemplateProduct>.Instance;
        public Eldeza.ModelsRepository.BasicData.IProductName Name { get; }
        /// <summary>
        /// Registers the template product as `Absent` and the product name as
        /// `MandatoryWithoutType`. These two entries are the members `NeedRebuild` recognises.
        /// </summary>
        static NamedAnyNotTemplateProductDescription()
        {
            Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.GeneratedDescriptionsMap<Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo>.AddDescription(typeof(Eldeza.Bim.Descriptions.INamedAnyNotTemplateProductDescription), new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.ProductDescriptionInfo(new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember[] { new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(Eldeza.ModelsRepository.BasicData.ITemplateProduct), Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Absent), new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(Eldeza.ModelsRepository.BasicData.IProductName), Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.MandatoryWithoutType) }, CreateFromMembers));
        }
        /// <summary>
        /// Null, identity and exact-type checks come first, as in the other descriptions.
        /// </summary>
        public bool Equals(Eldeza.Bim.Descriptions.NamedAnyNotTemplateProductDescription? other)
        {
            if ((object)other == null)
            {
                return false;
            }
            if ((object)this == (object)other)
            {
                return true;
            }
            if (GetType() != other.GetType())
            {
                return false;
            }
            // `TemplateProductAbsence` is left out because it is always the same instance. `Name`
            // is compared with `object.Equals`, so a null `Name` on this instance would throw.
            return Id.Equals(other.Id) && Name.Equals((object)other.Name);
        }
        /// <summary>
        /// Non-matching types become null through `as` and compare as unequal.
        /// </summary>
        public override bool Equals(object? obj)
        {
            return Equals(obj as Eldeza.Bim.Descriptions.NamedAnyNotTemplateProductDescription);
        }
        /// <summary>
        /// Every branch returns false, so this description never asks for a rebuild whatever
        /// `typedFamilies` holds.
        /// </summary>
        public bool NeedRebuild(Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember member, Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<System.ValueTuple<Eldeza.ModelsRepository.DataProvider.FamilyId, System.Type>> typedFamilies)
        {
            if (member.Equals(new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(Eldeza.ModelsRepository.BasicData.ITemplateProduct), Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.Absent)))
            {
                // An absent template product carries no family id to compare.
                return false;
            }
            else if (member.Equals(new Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.DescriptionMember(typeof(Eldeza.ModelsRepository.BasicData.IProductName), Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions.PresenceType.MandatoryWithoutType)))
            {
                // The name is registered without a type, so there is no typed family to check
                // against.
                return false;
            }
            return false;
        }
        /// <summary>
        /// Casts `members[0]` to `IProductName`. If that element has another runtime type,
        /// `InvalidCastException` is thrown.
        /// </summary>
        private static Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription CreateFromMembers(Eldeza.ModelsRepository.DataProvider.RepositoryObjectId id, System.Collections.Generic.IReadOnlyList<object> members)
        {
            return new Eldeza.Bim.Descriptions.NamedAnyNotTemplateProductDescription(id, (Eldeza.ModelsRepository.BasicData.IProductName)members[0]);
        }
    }
}
