/*
 * Describes a product, not a product instance, that must have a construction family. It therefore
 * derives from ProductDescriptionBase, takes a RepositoryObjectId and registers in the map keyed
 * by ProductDescriptionInfo. The static constructor adds the single required member and the
 * CreateFromMembers factory under the interface type. NeedRebuild compares a new binding with the
 * stored construction family.
 */
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Constructions.Descriptions;

[GeneratedDescriptionImplementation]
public sealed class ProductWithConstructionDescription
    : ProductDescriptionBase, IProductWithConstructionDescription
{
    public ProductWithConstructionDescription(
        RepositoryObjectId id,
        Presence<IConstruction> ConstructionPresence)
        : base(id)
    {
        this.ConstructionPresence = ConstructionPresence;
    }
    public Presence<IConstruction> ConstructionPresence { get; }
    #region IEquatable<ProductWithConstruction> members
    /// <summary>
    /// Null or another runtime type is unequal; otherwise the id and ConstructionPresence must both
    /// match.
    /// </summary>
    public bool Equals(ProductWithConstructionDescription? other)
    {
        if (other is null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        if (GetType() != other.GetType())
        {
            return false;
        }
        return Id.Equals(other.Id)
            && ConstructionPresence.Equals(other.ConstructionPresence);
    }
    public override bool Equals(object? obj)
    {
        return Equals(obj as ProductWithConstructionDescription);
    }
    #endregion
    #region INeedRebuildProvider
    public bool NeedRebuild(
        DescriptionMember member,
        ReadOnlySet<(FamilyId family, Type type)> typedFamilies)
    {
        if (member.Equals(
            new DescriptionMember(typeof(IConstruction), PresenceType.Must)))
        {
            // Rebuild unless there is exactly one pair whose family equals
            // ConstructionPresence.Id. For example, two pairs, or one pair of another family,
            // return true, and any other member returns false.
            if (typedFamilies.Count != 1)
            {
                return true;
            }
            (FamilyId family, Type type) pair = typedFamilies.Single();
            if (ConstructionPresence.Id != pair.family)
            {
                return true;
            }
            return false;
        }
        return false;
    }
    #endregion
    static ProductWithConstructionDescription()
    {
        // The registration exists only after the class has been initialised.
        GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(
            typeof(IProductWithConstructionDescription),
            new ProductDescriptionInfo(
                new DescriptionMember[] {new DescriptionMember(
                    typeof(IConstruction),
                    PresenceType.Must),
                },
                CreateFromMembers));
    }
    /// <summary>
    /// The only member, at index 0, must be a boxed (FamilyId, Type) tuple that becomes the
    /// construction Presence.
    /// </summary>
    private static IProductDescription CreateFromMembers(
        RepositoryObjectId id,
        IReadOnlyList<object> members)
    {
        return new ProductWithConstructionDescription(
            id,
            new Presence<IConstruction>(
                (((FamilyId family, Type type))members[0]).family,
                (((FamilyId family, Type type))members[0]).type));
    }
}
