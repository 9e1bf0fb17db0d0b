/*
 * Holds a product instance id together with one mandatory linear volume and registers how such a
 * description is built. The static constructor adds a single mandatory ILinearVolume member to
 * GeneratedDescriptionsMap, keyed by the ILinearVolumeInstanceDescription interface, with
 * CreateFromMembers as the factory that reads that member at index 0. Equality compares the id and
 * the linear volume. NeedRebuild returns false for every member.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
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
public sealed class LinearVolumeInstanceDescription : ProductInstanceDescriptionBase, ILinearVolumeInstanceDescription, INeedRebuildProvider, IEquatable<LinearVolumeInstanceDescription>
{
    public LinearVolumeInstanceDescription(ProductInstanceId id, ILinearVolume LinearVolume)
        : base(id)
    {
        this.LinearVolume = LinearVolume;
    }

    public ILinearVolume LinearVolume { get; }


    /// <summary>
    /// Under C# rules the registration happens only when the type is first initialized, not when
    /// the assembly loads.
    /// </summary>
    static LinearVolumeInstanceDescription()
    {
        GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(typeof(ILinearVolumeInstanceDescription), new InstanceDescriptionInfo(new DescriptionMember[] {
            new DescriptionMember(typeof(ILinearVolume), PresenceType.Mandatory),
        },
        CreateFromMembers));
    }

    public bool Equals(LinearVolumeInstanceDescription? other)
    {
        if (other is null)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        if (GetType() != other.GetType())
            return false;

        return
            Id.Equals(other.Id) &&
            LinearVolume.Equals(other.LinearVolume);
    }

    public override bool Equals(object? obj)
        => Equals(obj as LinearVolumeInstanceDescription);

    /// <summary>
    /// The typedFamilies argument is never read, and both return paths give false.
    /// </summary>
    public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
    {
        if (member.Equals(new DescriptionMember(typeof(ILinearVolume), PresenceType.Mandatory))) return false;
        return false;
    }

    /// <summary>
    /// The cast throws if members[0] is not an ILinearVolume, but a null entry passes through
    /// despite the null-forgiving operator.
    /// </summary>
    private static IProductInstanceDescription CreateFromMembers(ProductInstanceId id, IReadOnlyList<object?> members)
        => new LinearVolumeInstanceDescription(id
            , (ILinearVolume)members[0]!
            );
}
