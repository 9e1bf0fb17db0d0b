/*
 * Describes a product instance tied to one specification catalog family, held as a Presence of the
 * catalog's family id and type. The static constructor declares a single-presence
 * ISpecificationCatalog member, and CreateFromMembers reads the (FamilyId, Type) tuple at index 0
 * to build that Presence. NeedRebuild reports that the description must be rebuilt whenever the
 * reported families no longer name the held catalog.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using System;
using System.Collections.Generic;

using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System.Linq;
using Eldeza.ModelsRepository.BasicData.Specification;




namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class SpecificationCatalogInstanceDescription : ProductInstanceDescriptionBase, ISpecificationCatalogInstanceDescription, IEquatable<SpecificationCatalogInstanceDescription>, INeedRebuildProvider
    {
        public SpecificationCatalogInstanceDescription(ProductInstanceId id, Presence<ISpecificationCatalog> SpecificationCatalog)
            : base(id)
        {
            this.SpecificationCatalog = SpecificationCatalog;
        }

        public Presence<ISpecificationCatalog> SpecificationCatalog { get; }
        static SpecificationCatalogInstanceDescription()
        {
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(typeof(ISpecificationCatalogInstanceDescription),new InstanceDescriptionInfo(new[] { new DescriptionMember(typeof(ISpecificationCatalog), PresenceType.Single) }, CreateFromMembers));

        }

        public bool Equals(SpecificationCatalogInstanceDescription other)
        {
            if (other is null)
                return false;
            
            if (ReferenceEquals(this, other))
                return true;
            
            if (GetType() != other.GetType())
                return false;

            // The catalog comparison goes through Presence.Equals, so whatever that type compares
            // decides equality together with the id.
            return  Id.Equals(other.Id) && SpecificationCatalog.Equals(other.SpecificationCatalog);
        }

        public override bool Equals(object obj) => Equals(obj as SpecificationCatalogInstanceDescription);

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId family, Type type)> typedFamilies)
        {
            if(member.Equals(new DescriptionMember(typeof(ISpecificationCatalog), PresenceType.Single)))
            {
                // Zero reported families, or more than one, cannot match a single catalog, so
                // either count returns true.
                if(typedFamilies.Count!= 1 )
                {
                    return true;
                }
                // With the count at 1, Single returns that one pair.
                var pair = typedFamilies.Single();
                // A rebuild follows only when the family id differs; the reported Type is not
                // checked.
                if(SpecificationCatalog.Id != pair.family)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        static IProductInstanceDescription CreateFromMembers(ProductInstanceId id, IReadOnlyList<object> members)
        {
            // The tuple cast expects the caller to pass a boxed (FamilyId, Type) at members[0] for
            // this single-presence member.
            return new SpecificationCatalogInstanceDescription(id,new Presence<ISpecificationCatalog>((((FamilyId family, Type type))members[0]).family, (((FamilyId family, Type type))members[0]).type));
        }
    }
}
