/*
 * Holds a product instance id together with one mandatory level and registers how such a
 * description is built. The static constructor adds one mandatory member of type ILevel to
 * GeneratedDescriptionsMap, keyed by the ILevelProductInstanceDescription interface, along with
 * CreateFromMembers as the factory. Values passed to that factory are read by position, so their
 * order follows the registered member array. Two descriptions are equal when their ids and levels
 * are equal, and NeedRebuild never asks for a rebuild.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

#pragma warning disable RCS1163 // Unused parameter
#pragma warning disable S1172 // Unused method parameters should be removed
#pragma warning disable S2326 // Unused type parameters should be removed
#nullable enable

namespace Eldeza.Bim.Descriptions;

[GeneratedDescriptionImplementation]
public sealed class LevelProductInstanceDescription : ProductInstanceDescriptionBase, ILevelProductInstanceDescription, INeedRebuildProvider, IEquatable<LevelProductInstanceDescription>
{
    public LevelProductInstanceDescription(ProductInstanceId id, ILevel Level)
        : base(id)
    {
        this.Level = Level;
    }

    public ILevel Level { get; }


    /// <summary>
    /// Under C# rules this runs once, the first time the type is touched, so the registration does
    /// not exist before the class has been used or created.
    /// </summary>
    static LevelProductInstanceDescription()
    {
        GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(typeof(ILevelProductInstanceDescription), new InstanceDescriptionInfo(new DescriptionMember[] {
            new DescriptionMember(typeof(ILevel), PresenceType.Mandatory),
        },
        CreateFromMembers));
    }

    public bool Equals(LevelProductInstanceDescription? other)
    {
        if (other is null)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        if (GetType() != other.GetType())
            return false;

        return
            Id.Equals(other.Id) &&
            Level.Equals(other.Level);
    }

    public override bool Equals(object? obj)
        => Equals(obj as LevelProductInstanceDescription);

    /// <summary>
    /// Both paths return false, so no change to the level member or to typedFamilies, which is
    /// never read, ever asks for a rebuild.
    /// </summary>
    public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
    {
        if (member.Equals(new DescriptionMember(typeof(ILevel), PresenceType.Mandatory))) return false;
        return false;
    }

    /// <summary>
    /// members[0] must be an ILevel, or the cast throws. The null-forgiving operator only silences
    /// the compiler, so a null entry still reaches the constructor.
    /// </summary>
    private static IProductInstanceDescription CreateFromMembers(ProductInstanceId id, IReadOnlyList<object?> members)
        => new LevelProductInstanceDescription(id
            , (ILevel)members[0]!
            );
}
