/*
 * Describes a product instance together with an ordered list of product filter families. The
 * static constructor registers one multiple-presence IProductFilter member, and CreateFromMembers
 * turns the family list at index 0 into the filter list. Equality compares the id and the filters
 * element by element, and NeedRebuild treats any reported or held filter family as a reason to
 * rebuild.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using System;
using System.Collections.Generic;

using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;




namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class ProductInstanceWithFiltersDescription : ProductInstanceDescriptionBase, IProductInstanceWithFiltersDescription, IEquatable<ProductInstanceWithFiltersDescription>, INeedRebuildProvider
    {
        public ProductInstanceWithFiltersDescription(ProductInstanceId id, IReadOnlyList<IProductFilter> ProductFilteringFamilies)
            : base(id)
        {
            this.ProductFilteringFamilies = ProductFilteringFamilies;
        }

        public IReadOnlyList<IProductFilter> ProductFilteringFamilies { get; }
        static ProductInstanceWithFiltersDescription()
        {
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(typeof(IProductInstanceWithFiltersDescription),new InstanceDescriptionInfo(new[] { new DescriptionMember(typeof(IProductFilter), PresenceType.Multiple) }, CreateFromMembers));

        }

        public bool Equals(ProductInstanceWithFiltersDescription other)
        {
            if (other is null)
                return false;
            
            if (ReferenceEquals(this, other))
                return true;
            
            if (GetType() != other.GetType())
                return false;

            // SequenceEqual is order-sensitive: the same filters in a different order make the
            // descriptions unequal.
            return  Id.Equals(other.Id) && ProductFilteringFamilies.SequenceEqual(other.ProductFilteringFamilies);
        }

        public override bool Equals(object obj) => Equals(obj as ProductInstanceWithFiltersDescription);

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
        {
            // The held list is never compared with the reported set. The result is true whenever
            // either side is non-empty: 0 held and 2 reported gives true, 3 held and 0 reported
            // gives true, and only 0 held with 0 reported gives false.
            if(member.Equals(new DescriptionMember(typeof(IProductFilter), PresenceType.Multiple)))
            {
                if(typedFamilies.Count!=0 || ProductFilteringFamilies.Count != 0)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        static IProductInstanceDescription CreateFromMembers(ProductInstanceId id, IReadOnlyList<object> members)
        {
            // members[0] holds the family list for the only registered member; each entry is cast
            // to IProductFilter.
            return new ProductInstanceWithFiltersDescription(id, ((IReadOnlyList<IFamilyFacadeBase>)members[0]).Cast<IProductFilter>());
        }
    }
}
