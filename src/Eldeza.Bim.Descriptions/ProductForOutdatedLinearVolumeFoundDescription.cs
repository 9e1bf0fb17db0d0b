/*
 * Describes a product found with an outdated linear volume. It holds the linear volume and the
 * product name as plain values rather than family references. The static constructor registers
 * both as PresenceType.Value members, with CreateFromMembers as the factory that casts the
 * supplied objects by position. Equals compares Id, LinearVolume and Name, and NeedRebuild returns
 * false for every member, so a change in families never rebuilds this description.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    /// <summary>
    /// Описание товара с устаревшим линейным объёмом
    /// </summary>
    [UsedImplicitly]
    [GeneratedDescriptionImplementation]
    public sealed class ProductForOutdatedLinearVolumeFoundDescription
        : ProductDescriptionBase,
          IProductForOutdatedLinearVolumeFoundDescription
    {
        /// <summary>
        /// Линейный объём
        /// </summary>
        public ILinearVolume LinearVolume { get; }


        /// <summary>
        /// Наименование товара
        /// </summary>
        public IProductName Name { get; }

        /// <summary>
        /// .ctor
        /// </summary>
        public ProductForOutdatedLinearVolumeFoundDescription(RepositoryObjectId id,
            ILinearVolume LinearVolume,
            IProductName Name) : base(id)
        {
            this.LinearVolume = LinearVolume;
            this.Name = Name;
        }

        /// <inheritdoc />
        static ProductForOutdatedLinearVolumeFoundDescription()
        {
            // The declared order is ILinearVolume then IProductName, and CreateFromMembers reads
            // members[0] and members[1] as those same types.
            var familyMembers = new[]
            {
                new DescriptionMember(typeof(ILinearVolume), PresenceType.Value),
                new DescriptionMember(typeof(IProductName), PresenceType.Value),
            };

            // Registers the description under its interface type when the runtime first
            // initializes this class.
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(
                typeof(IProductForOutdatedLinearVolumeFoundDescription),
                new ProductDescriptionInfo(familyMembers, CreateFromMembers));
        }

        /// <inheritdoc />
        public bool Equals(ProductForOutdatedLinearVolumeFoundDescription?
            other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (GetType() != other.GetType())
                return false;

            // Value equality delegates to the Equals of the ILinearVolume and IProductName
            // implementations, so their equality rules decide the result.
            return
                Id.Equals(other.Id) && LinearVolume.Equals(other.LinearVolume) && Name.Equals(other.Name);
        }

        /// <inheritdoc />
        public override bool Equals(object?
            obj)
        {
            return Equals(obj as
                ProductForOutdatedLinearVolumeFoundDescription);
        }

        /// <inheritdoc />
        public bool NeedRebuild(DescriptionMember member,
            ReadOnlySet<ValueTuple<FamilyId, Type>> typedFamilies)
        {
            // Both value members are checked explicitly, yet every branch, including the fallback,
            // returns false.
            if (member.Equals(
                    new DescriptionMember(typeof(ILinearVolume), PresenceType.Value)))
                return false;

            if (member.Equals(new DescriptionMember(typeof(IProductName),
                    PresenceType.Value)))
                return false;
            
            return false;
        }

        // ReSharper disable once InconsistentNaming
        static IProductDescription CreateFromMembers(
            RepositoryObjectId
                id,
            IReadOnlyList<object> members)
        {
            // Casts members[0] to ILinearVolume and members[1] to IProductName; an object of any
            // other type throws InvalidCastException.
            return new ProductForOutdatedLinearVolumeFoundDescription(
                id,
                             (ILinearVolume)members[0], 
                (IProductName)members[1]);
            
        }
    }
}
