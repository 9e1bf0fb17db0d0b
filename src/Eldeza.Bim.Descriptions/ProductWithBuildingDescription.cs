/*
 * Describes a product tied to one present building family while requiring that no non-model
 * product family exists. The static constructor registers the building member
 * (PresenceType.Presence) and the non-model product member (PresenceType.Absence), with
 * CreateFromMembers as the factory that wraps the single supplied (FamilyId, Type) pair in a
 * Presence. NeedRebuild rebuilds only when the incoming building set is no longer exactly the
 * stored building. Equals compares Id and BuildingPresence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    /// <summary>
    /// Реализация <see cref="IProductWithBuildingDescription"/> 
    /// </summary>
    [UsedImplicitly]
    [GeneratedDescriptionImplementation]
    public sealed class ProductWithBuildingDescription
        : ProductDescriptionBase,
          IProductWithBuildingDescription
    {
        /// <summary>
        /// Имеет определённое здание
        /// </summary>
        public Presence<IBuilding> BuildingPresence { get; }

        /// <summary>
        /// Имеет отсутствующее семейство `несуществующего товара`
        /// </summary>
        public Absence<INonModelProduct> NonModelProductAbsence => Absence<INonModelProduct>.Instance;

        /// <summary>
        /// .ctor 
        /// </summary>
        public ProductWithBuildingDescription(
            RepositoryObjectId id,
            Presence<IBuilding> BuildingPresence)
            : base(id)
        {
            this.BuildingPresence = BuildingPresence;
        }

        /// <inheritdoc />
        static ProductWithBuildingDescription()
        {
            // NeedRebuild matches these exact DescriptionMember values, so any change to kind or
            // type here must be mirrored there.
            var familyMembers = new[]
            {
                new DescriptionMember(typeof(IBuilding), PresenceType.Presence),
                new DescriptionMember(typeof(INonModelProduct), PresenceType.Absence),
            };

            // Registration under the interface type happens when the runtime first initializes
            // this class.
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(
                typeof(IProductWithBuildingDescription),
                new ProductDescriptionInfo(familyMembers, CreateFromMembers));
        }

        /// <inheritdoc />
        public bool Equals(
            ProductWithBuildingDescription?
                other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (GetType() != other.GetType())
                return false;

            // NonModelProductAbsence is left out of the comparison because it returns a shared
            // Instance and carries no per-object data.
            return
                Id.Equals(other.Id)
                && BuildingPresence.Equals(other.BuildingPresence);
        }

        /// <inheritdoc />
        public override bool Equals(object?
            obj)
        {
            return Equals(obj as
                ProductWithBuildingDescription);
        }

        /// <inheritdoc />
        public bool NeedRebuild(DescriptionMember member,
            ReadOnlySet<ValueTuple<FamilyId, Type>> typedFamilies)
        {
            if (member.Equals(new DescriptionMember(typeof(IBuilding),
                    PresenceType.Presence)))
            {
                // A presence member must resolve to exactly one building: zero or several families
                // force a rebuild. This check also guarantees that the Single call below cannot
                // throw.
                if (typedFamilies.Count != 1)
                    return true;

                var currFamily = typedFamilies.Single();

                // Only the FamilyId is compared, so a matching id with a different Type does not
                // trigger a rebuild. Example: with stored id B1, incoming {(B1, T)} returns false
                // and incoming {(B2, T)} returns true.
                if (BuildingPresence.Id != currFamily.Item1)
                    return true;

                return false;
            }

            if (member.Equals(new DescriptionMember(typeof(INonModelProduct),
                    PresenceType.Absence)))
                return false; // dependency with absent family
            // Undeclared members never trigger a rebuild.
            return false;
        }

        // ReSharper disable once InconsistentNaming
        static IProductDescription CreateFromMembers(
            RepositoryObjectId
                id,
            IReadOnlyList<object> members)
        {
            // members[0] is unboxed to a (FamilyId, Type) pair twice, once for each component; an
            // object of any other type throws InvalidCastException.
            return new ProductWithBuildingDescription(id,
                new Presence<IBuilding>(
                    ((ValueTuple<FamilyId, Type>)members[0]).Item1,
                    ((ValueTuple<FamilyId, Type>)members[0]).Item2));
        }
    }
}
