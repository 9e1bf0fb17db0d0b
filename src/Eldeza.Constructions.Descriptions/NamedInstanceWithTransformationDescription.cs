/*
 * Describes a product instance whose members are an optional product name and an optional space
 * graphic model, with no required family. The static constructor registers the two-member list and
 * the CreateFromMembers factory under the interface type, and the factory reads the members at the
 * same positions. Because both members are optional, NeedRebuild never asks for a rebuild.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System;
using System.Collections.Generic;
using ISpaceGraphicModel = Eldeza.ModelsRepository.BasicData.ISpaceGraphicModel;
using IProductName = Eldeza.ModelsRepository.BasicData.IProductName;

namespace Eldeza.Constructions.Descriptions;

[GeneratedDescriptionImplementation]
public sealed class NamedInstanceWithTransformationDescription
    : ProductInstanceDescriptionBase, INamedInstanceWithTransformationDescription
{
    public NamedInstanceWithTransformationDescription(
        ProductInstanceId id,
        IProductName ProductName,
        ISpaceGraphicModel SpaceGraphicModel)
        : base(id)
    {
        this.ProductName = ProductName;
        this.SpaceGraphicModel = SpaceGraphicModel;
    }
    public IProductName ProductName { get; }
    public ISpaceGraphicModel SpaceGraphicModel { get; }
    #region IEquatable<InstanceWithNamedTransformation> members
    /// <summary>
    /// Equal when the other is the same reference, or when it is a non-null object of the same
    /// runtime type with an equal id, product name and space graphic model.
    /// </summary>
    public bool Equals(NamedInstanceWithTransformationDescription? other)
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
            && ProductName.Equals(other.ProductName)
            && SpaceGraphicModel.Equals(other.SpaceGraphicModel);
    }
    public override bool Equals(object? obj)
    {
        return Equals(obj as NamedInstanceWithTransformationDescription);
    }
    #endregion
    #region INeedRebuildProvider
    /// <summary>
    /// Every path returns false, whatever the member or the set of families, so a change in family
    /// bindings never makes this description stale.
    /// </summary>
    public bool NeedRebuild(
        DescriptionMember member,
        ReadOnlySet<(FamilyId family, Type type)> typedFamilies)
    {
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
    /// The registration exists once the class has been initialised. The array order, product name
    /// then graphic model, must stay in step with indices 0 and 1 in CreateFromMembers.
    /// </summary>
    static NamedInstanceWithTransformationDescription()
    {
        GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(
            typeof(INamedInstanceWithTransformationDescription),
            new InstanceDescriptionInfo(
                new DescriptionMember[] {new DescriptionMember(
                    typeof(IProductName),
                    PresenceType.Optional),
                new DescriptionMember(
                    typeof(ISpaceGraphicModel),
                    PresenceType.Optional),
                },
                CreateFromMembers));
    }
    /// <summary>
    /// Both members are cast directly, with no tuple unpacking, since neither is held as a
    /// Presence.
    /// </summary>
    private static IProductInstanceDescription CreateFromMembers(
        ProductInstanceId id,
        IReadOnlyList<object> members)
    {
        return new NamedInstanceWithTransformationDescription(
            id,
            (IProductName)members[0],
            (ISpaceGraphicModel)members[1]);
    }
}
