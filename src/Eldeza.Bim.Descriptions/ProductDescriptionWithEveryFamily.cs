/*
 * Describes a product that depends on every predefined family and every custom family. A static
 * constructor registers it with GeneratedDescriptionsMap, declaring both members with
 * PresenceType.Any and supplying CreateFromMembers as the factory. CreateFromMembers narrows the
 * two supplied facade lists to their specific facade interfaces. Equals compares Id and both lists
 * in order, and NeedRebuild decides from list sizes alone whether a fresh set of families triggers
 * a rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Bim.Descriptions
{
    /// <summary>
    /// Реализация <see cref="IProductDescriptionWithEveryFamily"/> 
    /// </summary>
    [UsedImplicitly]
    [GeneratedDescriptionImplementation]
    public sealed class ProductDescriptionWithEveryFamily
        : ProductDescriptionBase,
          IProductDescriptionWithEveryFamily
    {
        /// <summary>
        /// .ctor 
        /// </summary>
        public ProductDescriptionWithEveryFamily(
            RepositoryObjectId id,
            IReadOnlyList<IPredefinedFamilyFacade> PredefinedFamilies,
            IReadOnlyList<ICustomFamilyFacade> CustomFamilies)
            : base(id)
        {
            this.PredefinedFamilies = PredefinedFamilies;
            this.CustomFamilies = CustomFamilies;
        }

        /// <summary>
        /// Имеет семейства
        /// </summary>
        public IReadOnlyList<IPredefinedFamilyFacade> PredefinedFamilies { get; }

        /// <summary>
        /// Имеет пользовательские семейства
        /// </summary>
        public IReadOnlyList<ICustomFamilyFacade> CustomFamilies { get; }

        /// <inheritdoc />
        static ProductDescriptionWithEveryFamily()
        {
            // Both members use PresenceType.Any. NeedRebuild matches on these exact
            // DescriptionMember values, so a change here must be mirrored there.
            var familyMembers = new[]
            {
                new DescriptionMember(typeof(IPredefinedFamilyFacade), PresenceType.Any),
                new DescriptionMember(typeof(ICustomFamilyFacade), PresenceType.Any),
            };

            // Registration under the interface type happens when the runtime first initializes
            // this class.
            GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(
                typeof(IProductDescriptionWithEveryFamily),
                new ProductDescriptionInfo(familyMembers, CreateFromMembers));
        }

        /// <inheritdoc />
        public bool Equals(
            ProductDescriptionWithEveryFamily?
                other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (GetType() != other.GetType())
                return false;

            // Both lists are compared element by element in order, so the same facades in a
            // different order make the descriptions unequal.
            return
                Id.Equals(other.Id)
                && PredefinedFamilies
                    .SequenceEqual(other.PredefinedFamilies)
                && CustomFamilies
                    .SequenceEqual(other.CustomFamilies);
        }

        /// <inheritdoc />
        public override bool Equals(object?
            obj)
        {
            return Equals(obj as
                ProductDescriptionWithEveryFamily);
        }

        /// <inheritdoc />
        public bool NeedRebuild(DescriptionMember member,
            ReadOnlySet<ValueTuple<FamilyId, Type>> typedFamilies)
        {
            if (member.Equals(new DescriptionMember(typeof(IPredefinedFamilyFacade),
                    PresenceType.Any)))
            {
                // No identities are compared: any non-empty incoming set or any stored predefined
                // family forces a rebuild. Example: with two stored families and the same two
                // arriving, the result is true; only both sides empty returns false.
                if (typedFamilies.Count != 0 || PredefinedFamilies.Count != 0)
                    return true;

                return false;
            }

            if (member.Equals(new DescriptionMember(typeof(ICustomFamilyFacade),
                    PresenceType.Any)))
            {
                // The same size-only rule applies to custom families, checked independently of the
                // predefined list.
                if (typedFamilies.Count != 0 || CustomFamilies.Count != 0)
                    return true;

                return false;
            }

            // Members not declared here never trigger a rebuild.
            return false;
        }

        // ReSharper disable once InconsistentNaming
        static IProductDescription CreateFromMembers(
            RepositoryObjectId
                id,
            IReadOnlyList<object> members)
        {
            // members[0] and members[1] must be IReadOnlyList<IFamilyFacadeBase>, or the cast
            // throws InvalidCastException. Each list is passed through FamilyFacadeExtensions.Cast
            // to the predefined and custom facade type respectively.
            return new ProductDescriptionWithEveryFamily(id,
                FamilyFacadeExtensions.Cast<IPredefinedFamilyFacade>((IReadOnlyList<IFamilyFacadeBase>)members[0]),
                FamilyFacadeExtensions.Cast<ICustomFamilyFacade>((IReadOnlyList<IFamilyFacadeBase>)members[1])
                );
        }
    }
}
