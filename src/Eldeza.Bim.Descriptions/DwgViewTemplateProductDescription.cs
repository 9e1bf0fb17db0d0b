/*
 * Bundles a DWG view template, its product name and five lists of optional matcher and filter
 * families into one immutable product description. The static constructor registers the seven
 * members with a shared map, in a fixed order, together with a factory. CreateFromMembers reads
 * the resolved members back by position in that same order. Equals compares the Id and every
 * member, and NeedRebuild tells a caller whether a change in one member's families calls for
 * building the description again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ProductCategorization.Data;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{

    /// <summary>
    /// Every property is get-only and set once in the constructor, so an instance keeps its
    /// contents after creation.
    /// </summary>
    [GeneratedDescriptionImplementation]
    public sealed class DwgViewTemplateProductDescription : ProductDescriptionBase, IDwgViewTemplateProductDescription,
        IEquatable<DwgViewTemplateProductDescription>, INeedRebuildProvider
    {

        static DwgViewTemplateProductDescription()
        {
            // The array order fixes the member indexes: the template is 0, the name is 1, and the
            // five ZeroOrMore lists are 2 to 6. Any reorder here must be matched in
            // CreateFromMembers. The member values used in NeedRebuild must also stay identical to
            // these.
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(
                typeof(IDwgViewTemplateProductDescription),
                new ProductDescriptionInfo(new[]
                    {
                        new DescriptionMember(typeof(IDwgViewTemplate), PresenceType.AtLeastOne),
                        new DescriptionMember(typeof(IProductName), PresenceType.AtLeastOne),
                        new DescriptionMember(typeof(IDwgViewTemplateGraphicalLayoutMatcher),
                            PresenceType.ZeroOrMore),
                        new DescriptionMember(typeof(IDwgViewTemplateInstanceFilter), PresenceType.ZeroOrMore),
                        new DescriptionMember(typeof(IDwgViewTemplateFamilyFilter), PresenceType.ZeroOrMore),
                        new DescriptionMember(typeof(IDwgViewTemplatePropertyFilter), PresenceType.ZeroOrMore),
                        new DescriptionMember(typeof(IDwgViewTemplateFilterByReferencedObject),
                            PresenceType.ZeroOrMore)
                    },
                    CreateFromMembers));
        }

        /// <summary>
        /// Expects members laid out as registered: a single object for each AtLeastOne slot and an
        /// IReadOnlyList of IFamilyFacadeBase for each ZeroOrMore slot. A slot holding another type
        /// throws InvalidCastException at its cast.
        /// </summary>
        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            return new DwgViewTemplateProductDescription(
                id,
                (IDwgViewTemplate)members[0],
                (IProductName)members[1],
                ((IReadOnlyList<IFamilyFacadeBase>) members[2]).Cast<IDwgViewTemplateGraphicalLayoutMatcher>(),
                ((IReadOnlyList<IFamilyFacadeBase>) members[3]).Cast<IDwgViewTemplateInstanceFilter>(),
                ((IReadOnlyList<IFamilyFacadeBase>) members[4]).Cast<IDwgViewTemplateFamilyFilter>(),
                ((IReadOnlyList<IFamilyFacadeBase>) members[5]).Cast<IDwgViewTemplatePropertyFilter>(),
                ((IReadOnlyList<IFamilyFacadeBase>) members[6]).Cast<IDwgViewTemplateFilterByReferencedObject>()
            );
        }

        public DwgViewTemplateProductDescription(
            RepositoryObjectId id,
            IDwgViewTemplate Template,
            IProductName Name,
            IReadOnlyList<IDwgViewTemplateGraphicalLayoutMatcher> LayoutMatchers,
            IReadOnlyList<IDwgViewTemplateInstanceFilter> InstanceFilters,
            IReadOnlyList<IDwgViewTemplateFamilyFilter> FamilyFilters,
            IReadOnlyList<IDwgViewTemplatePropertyFilter> PropertyFilters,
            IReadOnlyList<IDwgViewTemplateFilterByReferencedObject> FiltersByReferencedObject)
        : base(id)
        {
            // Arguments are stored as given, with no null checks. A null Template or list makes
            // Equals or NeedRebuild throw NullReferenceException when it is reached.
            this.Template = Template;
            this.Name = Name;
            this.LayoutMatchers = LayoutMatchers;
            this.InstanceFilters = InstanceFilters;
            this.FamilyFilters = FamilyFilters;
            this.PropertyFilters = PropertyFilters;
            this.FiltersByReferencedObject = FiltersByReferencedObject;
        }

        public IDwgViewTemplate Template { get; }

        public IProductName Name { get; }

        public IReadOnlyList<IDwgViewTemplateGraphicalLayoutMatcher> LayoutMatchers { get; }

        public IReadOnlyList<IDwgViewTemplateInstanceFilter> InstanceFilters { get; }

        public IReadOnlyList<IDwgViewTemplateFamilyFilter> FamilyFilters { get; }

        public IReadOnlyList<IDwgViewTemplatePropertyFilter> PropertyFilters { get; }

        public IReadOnlyList<IDwgViewTemplateFilterByReferencedObject> FiltersByReferencedObject { get; }

        public bool Equals(DwgViewTemplateProductDescription? other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (this.GetType() != other.GetType())
                return false;

            // SequenceEqual compares the lists element by element in order. The same filters held
            // in a different order make two descriptions unequal.
            return this.Id.Equals(other.Id) &&
                Template.Equals(other.Template) &&
                Name.Equals(other.Name) &&
                LayoutMatchers.SequenceEqual(other.LayoutMatchers) &&
                InstanceFilters.SequenceEqual(other.InstanceFilters) &&
                FamilyFilters.SequenceEqual(other.FamilyFilters) &&
                PropertyFilters.SequenceEqual(other.PropertyFilters) &&
                FiltersByReferencedObject.SequenceEqual(other.FiltersByReferencedObject);
        }

        public override bool Equals(object? obj) => Equals(obj as DwgViewTemplateProductDescription);

        /// <summary>
        /// typedFamilies holds the (FamilyId, Type) pairs now found for one member. Each branch
        /// recognises that member by comparing it with a newly built DescriptionMember matching its
        /// registration.
        /// </summary>
        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
            // The template and name never report a rebuild, whatever typedFamilies holds.
            if (member.Equals(new DescriptionMember(typeof(IDwgViewTemplate), PresenceType.AtLeastOne)))
                return false;

            if (member.Equals(new DescriptionMember(typeof(IProductName), PresenceType.AtLeastOne)))
                return false;

            if (member.Equals(new DescriptionMember(typeof(IDwgViewTemplateGraphicalLayoutMatcher), PresenceType.ZeroOrMore)))
            {
                // Returns false only when both sides are empty, and it never checks which families
                // are held. For example, 0 found and 0 held gives false, while 1 found and 0 held
                // gives true. 0 found and 2 held gives true, and so does 1 found and 1 held.
                if (typedFamilies.Any() || LayoutMatchers.Any()) return true;
                return false;
            }

            if (member.Equals(new DescriptionMember(typeof(IDwgViewTemplateInstanceFilter), PresenceType.ZeroOrMore)))
            {
                // The same rule applies here and to the three filter lists below, each checked
                // against its own held list.
                if (typedFamilies.Any() || InstanceFilters.Any()) return true;
                return false;
            }

            if (member.Equals(new DescriptionMember(typeof(IDwgViewTemplateFamilyFilter), PresenceType.ZeroOrMore)))
            {
                if (typedFamilies.Any() || FamilyFilters.Any()) return true;
                return false;
            }

            if (member.Equals(new DescriptionMember(typeof(IDwgViewTemplatePropertyFilter), PresenceType.ZeroOrMore)))
            {
                if (typedFamilies.Any() || PropertyFilters.Any()) return true;
                return false;
            }

            if (member.Equals(new DescriptionMember(typeof(IDwgViewTemplateFilterByReferencedObject), PresenceType.ZeroOrMore)))
            {
                if (typedFamilies.Any() || FiltersByReferencedObject.Any()) return true;
                return false;
            }

            // A member not matched above gives false.
            return false;
        }

    }

}
