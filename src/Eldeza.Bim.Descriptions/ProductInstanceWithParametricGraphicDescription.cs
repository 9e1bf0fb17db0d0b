/*
 * Describes a product instance linked to one parametric graphic family, stored as a Presence
 * holding the family id and its type. The static constructor registers a single-presence
 * IParametricGraphic member, and CreateFromMembers builds the Presence from the (FamilyId, Type)
 * tuple it expects at index 0. NeedRebuild asks for a rebuild unless the reported set names
 * exactly the held family.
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
    public sealed class ProductInstanceWithParametricGraphicDescription : ProductInstanceDescriptionBase, IProductInstanceWithParametricGraphicDescription, IEquatable<ProductInstanceWithParametricGraphicDescription>, INeedRebuildProvider
    {
        public ProductInstanceWithParametricGraphicDescription(ProductInstanceId id, Presence<IParametricGraphic> ParametricGraphic)
            : base(id)
        {
            this.ParametricGraphic = ParametricGraphic;
        }

        public Presence<IParametricGraphic> ParametricGraphic { get; }
        static ProductInstanceWithParametricGraphicDescription()
        {
            GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(typeof(IProductInstanceWithParametricGraphicDescription),new InstanceDescriptionInfo(new[] { new DescriptionMember(typeof(IParametricGraphic), PresenceType.Single) }, CreateFromMembers));

        }

        public bool Equals(ProductInstanceWithParametricGraphicDescription other)
        {
            if (other is null)
                return false;
            
            if (ReferenceEquals(this, other))
                return true;
            
            if (GetType() != other.GetType())
                return false;

            return  Id.Equals(other.Id) && ParametricGraphic.Equals(other.ParametricGraphic);
        }

        public override bool Equals(object obj) => Equals(obj as ProductInstanceWithParametricGraphicDescription);

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId family, Type type)> typedFamilies)
        {
            if(member.Equals(new DescriptionMember(typeof(IParametricGraphic), PresenceType.Single)))
            {
                // A single-presence member must map to exactly one family: an empty set or a set
                // of two both force a rebuild before any id is compared.
                if(typedFamilies.Count!= 1 )
                {
                    return true;
                }
                // Single cannot throw here, since the count was just checked to be 1.
                var pair = typedFamilies.Single();
                // Only the family id is compared; a reported pair with the held id but a different
                // Type returns false.
                if(ParametricGraphic.Id != pair.family)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        static IProductInstanceDescription CreateFromMembers(ProductInstanceId id, IReadOnlyList<object> members)
        {
            // members[0] is unboxed twice as the tuple, once for the family id and once for its
            // type.
            return new ProductInstanceWithParametricGraphicDescription(id,new Presence<IParametricGraphic>((((FamilyId family, Type type))members[0]).family, (((FamilyId family, Type type))members[0]).type));
        }
    }
}
