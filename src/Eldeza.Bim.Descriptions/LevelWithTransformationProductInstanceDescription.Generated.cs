/*
 * Holds a product instance id, a mandatory level and a presence entry for a global transformation
 * matrix, and registers how such a description is built. The static constructor records two
 * members in GeneratedDescriptionsMap: index 0 is the mandatory ILevel and index 1 is the optional
 * IGlobalTransformationMatrix. CreateFromMembers reads its values at those same indices.
 * NeedRebuild compares the stored transformation presence with the family set it receives and asks
 * for a rebuild when they differ. Equality covers the id, the level and the presence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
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
public sealed class LevelWithTransformationProductInstanceDescription : ProductInstanceDescriptionBase, ILevelWithTransformationProductInstanceDescription, INeedRebuildProvider, IEquatable<LevelWithTransformationProductInstanceDescription>
{
    public LevelWithTransformationProductInstanceDescription(ProductInstanceId id, ILevel Level, Presence<IGlobalTransformationMatrix> TransformationPresence)
        : base(id)
    {
        this.Level = Level;
        this.TransformationPresence = TransformationPresence;
    }

    public ILevel Level { get; }
    public Presence<IGlobalTransformationMatrix> TransformationPresence { get; }


    /// <summary>
    /// The member order here has to match the indices that CreateFromMembers reads, with the level
    /// at 0 and the transformation at 1.
    /// </summary>
    static LevelWithTransformationProductInstanceDescription()
    {
        GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(typeof(ILevelWithTransformationProductInstanceDescription), new InstanceDescriptionInfo(new DescriptionMember[] {
            new DescriptionMember(typeof(ILevel), PresenceType.Mandatory),
            new DescriptionMember(typeof(IGlobalTransformationMatrix), PresenceType.Optional),
        },
        CreateFromMembers));
    }

    public bool Equals(LevelWithTransformationProductInstanceDescription? other)
    {
        if (other is null)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        if (GetType() != other.GetType())
            return false;

        return
            Id.Equals(other.Id) &&
            Level.Equals(other.Level) &&
            TransformationPresence.Equals(other.TransformationPresence);
    }

    public override bool Equals(object? obj)
        => Equals(obj as LevelWithTransformationProductInstanceDescription);

    /// <summary>
    /// The level member never triggers a rebuild, and neither does a member that matches no branch.
    /// Only the transformation member is checked against typedFamilies.
    /// </summary>
    public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
    {
        if (member.Equals(new DescriptionMember(typeof(ILevel), PresenceType.Mandatory))) return false;
        if (member.Equals(new DescriptionMember(typeof(IGlobalTransformationMatrix), PresenceType.Optional)))
        {
            // A rebuild is requested unless the set holds exactly one family whose id equals the
            // stored presence id. With a stored id of A, {A} returns false, while {B}, {} and {A,
            // B} all return true.
            if (typedFamilies.Count != 1)
                return true;
            var id = typedFamilies.Single();
            if (TransformationPresence.Id != id.Id) return true;
            return false;
        }
        return false;
    }

    /// <summary>
    /// Although the member is optional, members[1] must hold a boxed (FamilyId, Type) tuple.
    /// Unboxing null to that tuple throws, and TransformationPresence is never left null. The tuple
    /// is unboxed once for the id and once again for the type.
    /// </summary>
    private static IProductInstanceDescription CreateFromMembers(ProductInstanceId id, IReadOnlyList<object?> members)
        => new LevelWithTransformationProductInstanceDescription(id
            , (ILevel)members[0]!
            , new Presence<IGlobalTransformationMatrix>((((FamilyId Id, Type Type))members[1]!).Id, (((FamilyId Id, Type Type))members[1]!).Type)
            );
}
