/*
 * Describes a product by a single parametric graphic value. Its static constructor registers a
 * one-member layout with the CreateFromMembers factory. Equality compares Id and the graphic.
 * NeedRebuild returns false for every member passed in.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    [GeneratedDescriptionImplementation]
    public sealed class ProductWithParametricGraphicDescription : ProductDescriptionBase, IProductWithParametricGraphicDescription, IEquatable<ProductWithParametricGraphicDescription>, INeedRebuildProvider
    {
        public ProductWithParametricGraphicDescription(RepositoryObjectId id, IParametricGraphic ParametricGraphic) : base(id)
        {
            this.ParametricGraphic = ParametricGraphic;
        }
        
        public IParametricGraphic ParametricGraphic { get; }

        static ProductWithParametricGraphicDescription()
        {
            // With one entry, the raw member list the factory receives holds only the graphic, at
            // index 0.
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IProductWithParametricGraphicDescription), new ProductDescriptionInfo(
                new[]
                {
                    new DescriptionMember(typeof(IParametricGraphic), PresenceType.Value)
                },
                CreateFromMembers));
        }

        public bool Equals(ProductWithParametricGraphicDescription? other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (this.GetType() != other.GetType())
                return false;

            // Graphic equality is delegated to the Equals of whatever IParametricGraphic
            // implementation is stored.
            return Id.Equals(other.Id) && ParametricGraphic.Equals(other.ParametricGraphic);
        }

        public override bool Equals(object? obj) => Equals(obj as ProductWithParametricGraphicDescription);

        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId,Type)> typedFamilies)
        {
            // Both branches return false, so a changed graphic is never reported as needing a
            // rebuild by this method.
            if (member.Equals(new DescriptionMember(typeof(IParametricGraphic), PresenceType.Value)))
            {
                return false;
            }
            return false;
        }

        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            // members[0] is cast directly to IParametricGraphic, and an object of another type
            // throws InvalidCastException.
            return new ProductWithParametricGraphicDescription(id,
                (IParametricGraphic)members[0]
                );
        }

    }
}
