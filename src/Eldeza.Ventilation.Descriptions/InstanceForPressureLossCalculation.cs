/*
 * Describes a product instance by its list of air-consumption families and its calculated speed,
 * and registers that shape in a shared static map so an instance can be built from a generic list
 * of members. The static constructor records the two members in a fixed order, and
 * CreateFromMembers reads members[0] and members[1] in that same order, so the two must stay
 * aligned. NeedRebuild tells whether a change to one member needs a new instance, and Equals
 * compares id and member contents.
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
public sealed class InstanceForPressureLossCalculation : ProductInstanceDescriptionBase, IInstanceForPressureLossCalculation, IEquatable<InstanceForPressureLossCalculation>, INeedRebuildProvider
{
    public InstanceForPressureLossCalculation(ProductInstanceId id, IReadOnlyList<IAirConsumption> AirConsumption, ICalculatedSpeed Speed) : base(id)
    {
        this.AirConsumption = AirConsumption;
        this.Speed = Speed;
    }

    public IReadOnlyList<IAirConsumption> AirConsumption { get; }
    public ICalculatedSpeed Speed { get; }

    /// <summary>
    /// A static constructor runs once, before the type is first used; the order of the
    /// DescriptionMember entries here sets the index each value has in CreateFromMembers.
    /// </summary>
    static InstanceForPressureLossCalculation()
    {
        GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(typeof(IInstanceForPressureLossCalculation), new InstanceDescriptionInfo(new DescriptionMember[]
        {
            new DescriptionMember(typeof(IAirConsumption), PresenceType.NotNullCollection),
            new DescriptionMember(typeof(ICalculatedSpeed), PresenceType.NotNull),
        }, CreateFromMembers));
    }

    public bool Equals(InstanceForPressureLossCalculation? other)
    {
        if (ReferenceEquals(other, null)) return false;
        if (ReferenceEquals(this, other)) return true;
        if (GetType() != other.GetType()) return false;

        // SequenceEqual compares the air-consumption lists item by item in order, so the same
        // families held in another order count as unequal.
        return Id.Equals(other.Id) && AirConsumption.SequenceEqual(other.AirConsumption) && Speed.Equals(other.Speed);
    }

    public override bool Equals(object? obj) => Equals(obj as InstanceForPressureLossCalculation);

    public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId FamilyId, Type Type)> typedFamilies)
    {
        if (member.Equals(new DescriptionMember(typeof(IAirConsumption), PresenceType.NotNullCollection)))
        {
            // A rebuild is needed unless the incoming family set and the held list are both empty;
            // for example 0 incoming and 0 held gives false, while 1 incoming and 0 held gives
            // true.
            return typedFamilies.Count != 0 || AirConsumption.Count != 0;
        }
        else if (member.Equals(new DescriptionMember(typeof(ICalculatedSpeed), PresenceType.NotNull))) { }
            
        // Any other member, the speed included, never forces a rebuild.
        return false;
    }

    /// <summary>
    /// members[0] arrives as a list of family facades and is cast item by item; ToList copies the
    /// result into a new list that the instance keeps.
    /// </summary>
    private static IProductInstanceDescription CreateFromMembers(ProductInstanceId id, IReadOnlyList<Object> members)
    {
        return new InstanceForPressureLossCalculation(id, ((IReadOnlyList<IFamilyFacadeBase>)members[0]).Cast<IAirConsumption>().ToList(), (ICalculatedSpeed)members[1]);
    }
}
