/*
 * Describes a product instance that must have both a new-level family and a global transformation
 * matrix family, each held as a Presence of family id and type. The static constructor registers
 * the two required members and the CreateFromMembers factory under the interface type. The factory
 * unpacks each member from a (FamilyId, Type) tuple at the matching position. NeedRebuild checks
 * each required member against the family it was built with.
 */
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System;
using System.Collections.Generic;
using System.Linq;
using IGlobalTransformationMatrix = Eldeza.ModelsRepository.BasicData.IGlobalTransformationMatrix;

namespace Eldeza.Constructions.Descriptions;

[GeneratedDescriptionImplementation]
public sealed class NewLevelInstanceDescription
    : ProductInstanceDescriptionBase, INewLevelInstanceDescription
{
    public NewLevelInstanceDescription(
        ProductInstanceId id,
        Presence<INewLevel> LevelPresence,
        Presence<IGlobalTransformationMatrix> GlobalTransformationMatrix)
        : base(id)
    {
        this.LevelPresence = LevelPresence;
        this.GlobalTransformationMatrix = GlobalTransformationMatrix;
    }
    public Presence<INewLevel> LevelPresence { get; }
    public Presence<IGlobalTransformationMatrix> GlobalTransformationMatrix { get; }
    #region IEquatable<NewLevelInstance> members
    /// <summary>
    /// Null or another runtime type is unequal; otherwise the id, LevelPresence and
    /// GlobalTransformationMatrix must all match.
    /// </summary>
    public bool Equals(NewLevelInstanceDescription? other)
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
            && LevelPresence.Equals(other.LevelPresence)
            && GlobalTransformationMatrix.Equals(other.GlobalTransformationMatrix);
    }
    public override bool Equals(object? obj)
    {
        return Equals(obj as NewLevelInstanceDescription);
    }
    #endregion
    #region INeedRebuildProvider
    /// <summary>
    /// Each required member is checked against its own stored family; any other member returns
    /// false.
    /// </summary>
    public bool NeedRebuild(
        DescriptionMember member,
        ReadOnlySet<(FamilyId family, Type type)> typedFamilies)
    {
        if (member.Equals(
            new DescriptionMember(typeof(INewLevel), PresenceType.Must)))
        {
            // For example, a set of two pairs returns true at once. A single pair whose family
            // equals LevelPresence.Id returns false, and a single pair of any other family returns
            // true.
            if (typedFamilies.Count != 1)
            {
                return true;
            }
            (FamilyId family, Type type) pair = typedFamilies.Single();
            if (LevelPresence.Id != pair.family)
            {
                return true;
            }
            return false;
        }
        if (member.Equals(
            new DescriptionMember(typeof(IGlobalTransformationMatrix), PresenceType.Must)))
        {
            // Same rule as the level branch, but compared with the family stored in
            // GlobalTransformationMatrix.
            if (typedFamilies.Count != 1)
            {
                return true;
            }
            (FamilyId family, Type type) pair = typedFamilies.Single();
            if (GlobalTransformationMatrix.Id != pair.family)
            {
                return true;
            }
            return false;
        }
        return false;
    }
    #endregion
    static NewLevelInstanceDescription()
    {
        // The array order, level at 0 and matrix at 1, must match the indices CreateFromMembers
        // unboxes.
        GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(
            typeof(INewLevelInstanceDescription),
            new InstanceDescriptionInfo(
                new DescriptionMember[] {new DescriptionMember(
                    typeof(INewLevel),
                    PresenceType.Must),
                new DescriptionMember(
                    typeof(IGlobalTransformationMatrix),
                    PresenceType.Must),
                },
                CreateFromMembers));
    }
    private static IProductInstanceDescription CreateFromMembers(
        ProductInstanceId id,
        IReadOnlyList<object> members)
    {
        // Each element must be a boxed (FamilyId, Type) tuple; any other value makes the cast
        // throw.
        return new NewLevelInstanceDescription(
            id,
            new Presence<INewLevel>(
                (((FamilyId family, Type type))members[0]).family,
                (((FamilyId family, Type type))members[0]).type),
            new Presence<IGlobalTransformationMatrix>(
                (((FamilyId family, Type type))members[1]).family,
                (((FamilyId family, Type type))members[1]).type));
    }
}
