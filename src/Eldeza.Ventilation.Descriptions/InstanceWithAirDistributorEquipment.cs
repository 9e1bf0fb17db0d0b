/*
 * Describes a product instance that may hold one air-distributor equipment family, kept as a
 * Presence that carries the family id and type. The static constructor registers the single
 * member, with presence type Presence, in a shared static map along with CreateFromMembers, which
 * builds an instance from a generic member list. NeedRebuild compares the incoming family set with
 * the held family id to decide whether a new instance is needed. Equals compares the id and the
 * Presence value.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Ventilation.Descriptions;

[GeneratedDescriptionImplementation]
public sealed class InstanceWithAirDistributorEquipment : ProductInstanceDescriptionBase, IInstanceWithAirDistributorEquipment, IEquatable<InstanceWithAirDistributorEquipment>, INeedRebuildProvider
{
    public InstanceWithAirDistributorEquipment(ProductInstanceId id, Presence<IAirDistributorEquipment> AirDistributorEquipment) : base(id)
    {
        this.AirDistributorEquipment = AirDistributorEquipment;
    }

    public Presence<IAirDistributorEquipment> AirDistributorEquipment { get; }

    static InstanceWithAirDistributorEquipment()
    {
        GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(typeof(IInstanceWithAirDistributorEquipment), new InstanceDescriptionInfo(new DescriptionMember[]
        {
            new DescriptionMember(typeof(IAirDistributorEquipment), PresenceType.Presence),
        }, CreateFromMembers));
    }

    public bool Equals(InstanceWithAirDistributorEquipment? other)
    {
        if (ReferenceEquals(other, null)) return false;
        if (ReferenceEquals(this, other)) return true;
        if (GetType() != other.GetType()) return false;

        return Id.Equals(other.Id) && AirDistributorEquipment.Equals(other.AirDistributorEquipment);
    }

    public override bool Equals(object? obj) => Equals(obj as InstanceWithAirDistributorEquipment);

    public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId FamilyId, Type Type)> typedFamilies)
    {
        if (member.Equals(new DescriptionMember(typeof(IAirDistributorEquipment), PresenceType.Presence)))
        {
            // The held value must match exactly one incoming family: an empty set or a set of two
            // or more families means a rebuild.
            if (typedFamilies.Count != 1) return true;
            var typedFamily = typedFamilies.Single();
            // With one incoming family, a rebuild is needed only when its id differs from the held
            // id; for example incoming id 7 against held id 7 returns false, and against held id 3
            // returns true.
            if (AirDistributorEquipment.Id != typedFamily.FamilyId) return true;
            return false;
        }
        return false;
    }

    private static IProductInstanceDescription CreateFromMembers(ProductInstanceId id, IReadOnlyList<Object> members)
    {
        // members[0] is a boxed (FamilyId, Type) tuple, unboxed twice to read its id and its type
        // for the Presence.
        return new InstanceWithAirDistributorEquipment(id, new Presence<IAirDistributorEquipment>((((FamilyId FamilyId, Type Type))members[0]).FamilyId, (((FamilyId FamilyId, Type Type))members[0]).Type));
    }
}
