/*
 * Describes a product instance for specification element content, built from four members
 * registered in a fixed order: an optional product manufacturer, a required specification catalog,
 * a required specification project and optional product information. CreateFromMembers reads the
 * member list by those indexes, taking the two required members directly and one item from each
 * multiple-presence family list. Equality compares the id and all four members. NeedRebuild checks
 * only the two optional members against the reported families, while changes to the required ones
 * return false.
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
using Eldeza.ModelsRepository.BasicData.Specification;




namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class SpecificationElementContentInstanceDescription : ProductInstanceDescriptionBase, ISpecificationElementContentInstanceDescription, IEquatable<SpecificationElementContentInstanceDescription>, INeedRebuildProvider
    {
        public SpecificationElementContentInstanceDescription(ProductInstanceId id, IProductManufacturer? ProductManufacturer, ISpecificationCatalog SpecificationCatalog, ISpecificationProject SpecificationProject, IProductInformation? ProductInformation)
            : base(id)
        {
            this.ProductManufacturer = ProductManufacturer;
            this.SpecificationCatalog = SpecificationCatalog;
            this.SpecificationProject = SpecificationProject;
            this.ProductInformation = ProductInformation;
        }

        public IProductManufacturer? ProductManufacturer { get; }
        public ISpecificationCatalog SpecificationCatalog { get; }
        public ISpecificationProject SpecificationProject { get; }
        public IProductInformation? ProductInformation { get; }
        static SpecificationElementContentInstanceDescription()
        {
            // CreateFromMembers relies on this index order: 0 manufacturer, 1 catalog, 2 project,
            // 3 product information.
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(typeof(ISpecificationElementContentInstanceDescription),new InstanceDescriptionInfo(new[] { new DescriptionMember(typeof(IProductManufacturer), PresenceType.Multiple), new DescriptionMember(typeof(ISpecificationCatalog), PresenceType.Required), new DescriptionMember(typeof(ISpecificationProject), PresenceType.Required), new DescriptionMember(typeof(IProductInformation), PresenceType.Multiple) }, CreateFromMembers));

        }

        public bool Equals(SpecificationElementContentInstanceDescription other)
        {
            if (other is null)
                return false;
            
            if (ReferenceEquals(this, other))
                return true;
            
            if (GetType() != other.GetType())
                return false;

            // The nullable manufacturer and product information use the static object.Equals,
            // which treats two nulls as equal; the required members call Equals on this instance's
            // values directly.
            return  Id.Equals(other.Id) && Equals(ProductManufacturer, other.ProductManufacturer) && SpecificationCatalog.Equals(other.SpecificationCatalog) && SpecificationProject.Equals(other.SpecificationProject) && Equals(ProductInformation, other.ProductInformation);
        }

        public override bool Equals(object obj) => Equals(obj as SpecificationElementContentInstanceDescription);

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
        {
            if(member.Equals(new DescriptionMember(typeof(IProductManufacturer), PresenceType.Multiple)))
            {
                // A held manufacturer matches only a set of exactly one family; for example,
                // holding one while two are reported returns true.
                if(ProductManufacturer!=null && typedFamilies.Count!= 1 )
                {
                    return true;
                }
                // With no manufacturer held, any reported family, even one, means the held null is
                // out of date.
                if(ProductManufacturer==null && typedFamilies.Count!=0 )
                {
                    return true;
                } 
                return false;
           }
           // Both required members return false whatever the reported set contains.
           if(member.Equals(new DescriptionMember(typeof(ISpecificationCatalog), PresenceType.Required)))
            {
                return false;
            }
            if(member.Equals(new DescriptionMember(typeof(ISpecificationProject), PresenceType.Required)))
            {
                return false;
            }
            if(member.Equals(new DescriptionMember(typeof(IProductInformation), PresenceType.Multiple)))
            {
                // Same rule as for the manufacturer: a held value needs exactly one reported
                // family, and no value needs none.
                if(ProductInformation!=null && typedFamilies.Count!= 1 )
                {
                    return true;
                }
                if(ProductInformation==null && typedFamilies.Count!=0 )
                {
                    return true;
                } 
                return false;
           }
            // Members not registered for this type fall through to false.
            return false;
        }
        static IProductInstanceDescription CreateFromMembers(ProductInstanceId id, IReadOnlyList<object> members)
        {
            // One manufacturer and one product information are taken through FirstOrDefault from
            // the family lists at indexes 0 and 3, so at most one of each is stored.
            return new SpecificationElementContentInstanceDescription(id,((IReadOnlyList<IFamilyFacadeBase>)members[0]).FirstOrDefault<IProductManufacturer>(),(ISpecificationCatalog)members[1],(ISpecificationProject)members[2],((IReadOnlyList<IFamilyFacadeBase>)members[3]).FirstOrDefault<IProductInformation>()!);
        }
    }
}
