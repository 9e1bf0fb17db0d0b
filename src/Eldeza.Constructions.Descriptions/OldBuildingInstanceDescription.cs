/*
 * Describes a product instance that must have a building family and must not have a leader
 * template or a construction. Only the building is stored and compared, while the two forbidden
 * members are exposed as shared Absence instances. The static constructor registers all three
 * members, the forbidden ones included, with the CreateFromMembers factory under the interface
 * type. NeedRebuild reacts only to a change in the building binding.
 */
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using System;
using System.Collections.Generic;
using System.Linq;
using ILeaderTemplate = Eldeza.ModelsRepository.BasicData.ILeaderTemplate;

namespace Eldeza.Constructions.Descriptions;

[GeneratedDescriptionImplementation]
public sealed class OldBuildingInstanceDescription
    : ProductInstanceDescriptionBase, IOldBuildingInstanceDescription
{
    public OldBuildingInstanceDescription(
        ProductInstanceId id,
        Presence<IBuilding> BuildingPresence)
        : base(id)
    {
        this.BuildingPresence = BuildingPresence;
    }
    public Presence<IBuilding> BuildingPresence { get; }
    /// <summary>
    /// Returns the shared Absence instance on every call rather than a per-object value, so it
    /// carries no state and takes no part in Equals.
    /// </summary>
    public Absence<ILeaderTemplate> LeaderTemplateAbsence
    {
        get
        {
            return Absence<ILeaderTemplate>.Instance;
        }
    }
    public Absence<IConstruction> ConstructionAbsence
    {
        get
        {
            return Absence<IConstruction>.Instance;
        }
    }
    #region IEquatable<OldBuildingInstance> members
    public bool Equals(OldBuildingInstanceDescription? other)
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
        // The absence properties are left out because they are the same for every instance.
        return Id.Equals(other.Id)
            && BuildingPresence.Equals(other.BuildingPresence);
    }
    public override bool Equals(object? obj)
    {
        return Equals(obj as OldBuildingInstanceDescription);
    }
    #endregion
    #region INeedRebuildProvider
    public bool NeedRebuild(
        DescriptionMember member,
        ReadOnlySet<(FamilyId family, Type type)> typedFamilies)
    {
        // Rebuild unless the set holds exactly one pair and its family equals BuildingPresence.Id;
        // an empty set or several pairs return true.
        if (member.Equals(
            new DescriptionMember(typeof(IBuilding), PresenceType.Must)))
        {
            if (typedFamilies.Count != 1)
            {
                return true;
            }
            (FamilyId family, Type type) pair = typedFamilies.Single();
            if (BuildingPresence.Id != pair.family)
            {
                return true;
            }
            return false;
        }
        // Forbidden members never trigger a rebuild, and neither does any unlisted member.
        if (member.Equals(
            new DescriptionMember(typeof(ILeaderTemplate), PresenceType.Forbidden)))
        {
            return false;
        }
        if (member.Equals(
            new DescriptionMember(typeof(IConstruction), PresenceType.Forbidden)))
        {
            return false;
        }
        return false;
    }
    #endregion
    static OldBuildingInstanceDescription()
    {
        // The forbidden members are registered at positions 1 and 2 so that the shape lists them,
        // but CreateFromMembers reads only the building at position 0.
        GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(
            typeof(IOldBuildingInstanceDescription),
            new InstanceDescriptionInfo(
                new DescriptionMember[] {new DescriptionMember(
                    typeof(IBuilding),
                    PresenceType.Must),
                new DescriptionMember(
                    typeof(ILeaderTemplate),
                    PresenceType.Forbidden),
                new DescriptionMember(
                    typeof(IConstruction),
                    PresenceType.Forbidden),
                },
                CreateFromMembers));
    }
    private static IProductInstanceDescription CreateFromMembers(
        ProductInstanceId id,
        IReadOnlyList<object> members)
    {
        // members[0] must be a boxed (FamilyId, Type) tuple, which is split into the family and
        // type of the building Presence.
        return new OldBuildingInstanceDescription(
            id,
            new Presence<IBuilding>(
                (((FamilyId family, Type type))members[0]).family,
                (((FamilyId family, Type type))members[0]).type));
    }
}
