/*
 * Pairs an IFC model aggregating product with its product name as one immutable product
 * description. The static constructor registers both members in order with the shared description
 * map, along with CreateFromMembers, which reads them back by position. Equals compares the Id and
 * both members, and NeedRebuild never asks for a rebuild.
 */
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
    public sealed class IfcAggregatingProductDescription : ProductDescriptionBase, IIfcAggregatingProductDescription, IEquatable<IfcAggregatingProductDescription>, INeedRebuildProvider
    {
        static IfcAggregatingProductDescription()
        {
            // Position 0 is the aggregating product and position 1 is the name. CreateFromMembers
            // depends on this order.
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(
                typeof(IIfcAggregatingProductDescription),
                new ProductDescriptionInfo(new[]
                    {
                        new DescriptionMember(typeof(IIfcModelAggregatingProduct), PresenceType.AtLeastOne),
                        new DescriptionMember(typeof(IProductName), PresenceType.AtLeastOne)
                    },
                    CreateFromMembers));
        }

        /// <summary>
        /// Each slot holds a single object, and a slot of another type throws InvalidCastException.
        /// </summary>
        private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<object> members)
        {
            return new IfcAggregatingProductDescription(
                id,
                (IIfcModelAggregatingProduct)members[0],
                (IProductName)members[1]
            );
        }

        public IfcAggregatingProductDescription(RepositoryObjectId id, IIfcModelAggregatingProduct IfcModelAggregatingProduct, IProductName ProductName)
            : base(id)
        {
            // Values are stored without null checks, so a null member makes Equals throw
            // NullReferenceException.
            this.IfcModelAggregatingProduct = IfcModelAggregatingProduct;
            this.ProductName = ProductName;
        }

        public IIfcModelAggregatingProduct IfcModelAggregatingProduct { get; }

        public IProductName ProductName { get; }

        public bool Equals(IfcAggregatingProductDescription? other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (this.GetType() != other.GetType())
                return false;

            // Two descriptions are equal only when the Id and both members match by their own
            // Equals.
            return
                this.Id.Equals(other.Id) &&
                this.IfcModelAggregatingProduct.Equals(other.IfcModelAggregatingProduct) &&
                this.ProductName.Equals(other.ProductName);
        }

        public override bool Equals(object? obj) => Equals(obj as IfcAggregatingProductDescription);


        /// <summary>
        /// Returns false for every member, including ones not registered here, so no change in
        /// typedFamilies triggers a rebuild of this description.
        /// </summary>
        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies)
        {
            if (member.Equals(new DescriptionMember(typeof(IIfcModelAggregatingProduct), PresenceType.AtLeastOne)))
                return false;
            if (member.Equals(new DescriptionMember(typeof(IProductName), PresenceType.AtLeastOne)))
                return false;

            return false;
        }
    }
}
