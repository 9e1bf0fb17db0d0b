/*
 * Describes a product instance that must have a construction family and may have a product name
 * and a space graphic model. The static constructor registers the ordered member list and the
 * CreateFromMembers factory under the interface type, and the factory reads its arguments by the
 * positions in that list. NeedRebuild tells whether a new family binding for a member makes this
 * description stale.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System;
using System.Collections.Generic;
using System.Linq;
using ISpaceGraphicModel = Eldeza.ModelsRepository.BasicData.ISpaceGraphicModel;
using IProductName = Eldeza.ModelsRepository.BasicData.IProductName;

namespace Eldeza.Constructions.Descriptions;

[GeneratedDescriptionImplementation]
public sealed class ConstructionInstanceDescription
    : ProductInstanceDescriptionBase, IConstructionInstanceDescription
{
    public ConstructionInstanceDescription(
        ProductInstanceId id,
        Presence<IConstruction> Construction,
        IProductName ProductName,
        ISpaceGraphicModel SpaceGraphicModel)
        : base(id)
    {
        this.Construction = Construction;
        this.ProductName = ProductName;
        this.SpaceGraphicModel = SpaceGraphicModel;
    }
    public Presence<IConstruction> Construction { get; }
    public IProductName ProductName { get; }
    public ISpaceGraphicModel SpaceGraphicModel { get; }
    #region IEquatable<ConstructionInstance> members
    /// <summary>
    /// Null or another runtime type is unequal, and the same reference is equal. Otherwise the id
    /// and all three members must match; they are compared in order, stopping at the first
    /// mismatch.
    /// </summary>
    public bool Equals(ConstructionInstanceDescription? other)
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
            && Construction.Equals(other.Construction)
            && ProductName.Equals(other.ProductName)
            && SpaceGraphicModel.Equals(other.SpaceGraphicModel);
    }
    public override bool Equals(object? obj)
    {
        return Equals(obj as ConstructionInstanceDescription);
    }
    #endregion
    #region INeedRebuildProvider
    /// <summary>
    /// Only the required construction member can force a rebuild; the optional members and any
    /// unlisted member return false.
    /// </summary>
    public bool NeedRebuild(
        DescriptionMember member,
        ReadOnlySet<(FamilyId family, Type type)> typedFamilies)
    {
        if (member.Equals(
            new DescriptionMember(typeof(IConstruction), PresenceType.Must)))
        {
            // The description stays valid only when the set holds exactly one pair whose family
            // equals Construction.Id. An empty set or two pairs return true, and with exactly one
            // pair Single cannot throw.
            if (typedFamilies.Count != 1)
            {
                return true;
            }
            (FamilyId family, Type type) pair = typedFamilies.Single();
            if (Construction.Id != pair.family)
            {
                return true;
            }
            return false;
        }
        if (member.Equals(
            new DescriptionMember(typeof(IProductName), PresenceType.Optional)))
        {
            return false;
        }
        if (member.Equals(
            new DescriptionMember(typeof(ISpaceGraphicModel), PresenceType.Optional)))
        {
            return false;
        }
        return false;
    }
    #endregion
    /// <summary>
    /// Runs once before the class is first used, so the registration exists only after that. The
    /// array order fixes the indices CreateFromMembers reads: construction at 0, product name at 1,
    /// graphic model at 2.
    /// </summary>
    static ConstructionInstanceDescription()
    {
        GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(
            typeof(IConstructionInstanceDescription),
            new InstanceDescriptionInfo(
                new DescriptionMember[] {new DescriptionMember(
                    typeof(IConstruction),
                    PresenceType.Must),
                new DescriptionMember(
                    typeof(IProductName),
                    PresenceType.Optional),
                new DescriptionMember(
                    typeof(ISpaceGraphicModel),
                    PresenceType.Optional),
                },
                CreateFromMembers));
    }
    /// <summary>
    /// members[0] must be a boxed (FamilyId, Type) tuple, which is split into the family and type
    /// of the Presence. members[1] and members[2] are cast directly to the name and the graphic
    /// model.
    /// </summary>
    private static IProductInstanceDescription CreateFromMembers(
        ProductInstanceId id,
        IReadOnlyList<object> members)
    {
        return new ConstructionInstanceDescription(
            id,
            new Presence<IConstruction>(
                (((FamilyId family, Type type))members[0]).family,
                (((FamilyId family, Type type))members[0]).type),
            (IProductName)members[1],
            (ISpaceGraphicModel)members[2]);
    }
}
