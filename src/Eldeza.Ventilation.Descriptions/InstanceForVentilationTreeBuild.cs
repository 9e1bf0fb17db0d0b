/*
 * Describes a product instance for building a ventilation tree from four members: a list of
 * ventilation-equipment families, a global transformation matrix, tagged cross-section areas and a
 * product name. The static constructor registers these members in a fixed order in a shared static
 * map, together with CreateFromMembers, which rebuilds an instance from a generic member list by
 * reading the same indexes. The order in the registration array and the casts of members[0] to
 * members[3] must therefore match. Equals compares the id and all four members. NeedRebuild
 * decides, member by member, whether a change needs a new instance, and only the equipment list
 * can answer true.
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
public sealed class InstanceForVentilationTreeBuild : ProductInstanceDescriptionBase, IInstanceForVentilationTreeBuild, IEquatable<InstanceForVentilationTreeBuild>, INeedRebuildProvider
{
    /// <summary>
    /// Members are stored as given; nothing here checks for null, so the NotNull and
    /// NotNullCollection presence types in the registration are the rule callers keep.
    /// </summary>
    public InstanceForVentilationTreeBuild(ProductInstanceId id, IReadOnlyList<IVentilationEquipmentForCalculations> VentilationEquipment, IGlobalTransformationMatrix TransformationMatrix, ITaggedCrossSectionAreas CrossSectionAreas, IProductName Name) : base(id)
    {
        this.VentilationEquipment = VentilationEquipment;
        this.TransformationMatrix = TransformationMatrix;
        this.CrossSectionAreas = CrossSectionAreas;
        this.Name = Name;
    }

    public IReadOnlyList<IVentilationEquipmentForCalculations> VentilationEquipment { get; }
    public IGlobalTransformationMatrix TransformationMatrix { get; }
    public ITaggedCrossSectionAreas CrossSectionAreas { get; }
    public IProductName Name { get; }

    /// <summary>
    /// The registered array fixes each member's index: equipment 0, matrix 1, areas 2, name 3.
    /// Reordering entries here without changing CreateFromMembers would cast values to the wrong
    /// types.
    /// </summary>
    static InstanceForVentilationTreeBuild()
    {
        GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(typeof(IInstanceForVentilationTreeBuild), new InstanceDescriptionInfo(new DescriptionMember[]
        {
            new DescriptionMember(typeof(IVentilationEquipmentForCalculations), PresenceType.NotNullCollection),
            new DescriptionMember(typeof(IGlobalTransformationMatrix), PresenceType.NotNull),
            new DescriptionMember(typeof(ITaggedCrossSectionAreas), PresenceType.NotNull),
            new DescriptionMember(typeof(IProductName), PresenceType.NotNull),
        }, CreateFromMembers));
    }

    public bool Equals(InstanceForVentilationTreeBuild? other)
    {
        if (ReferenceEquals(other, null)) return false;
        if (ReferenceEquals(this, other)) return true;
        if (GetType() != other.GetType()) return false;

        // The equipment lists are compared in order with SequenceEqual, so two instances holding
        // the same equipment in a different order are unequal; the other three members use their
        // own Equals.
        return
            Id.Equals(other.Id) &&
            VentilationEquipment.SequenceEqual(other.VentilationEquipment) &&
            TransformationMatrix.Equals(other.TransformationMatrix) &&
            CrossSectionAreas.Equals(other.CrossSectionAreas) &&
            Name.Equals(other.Name);
    }

    public override bool Equals(object? obj) => Equals(obj as InstanceForVentilationTreeBuild);

    public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId FamilyId, Type Type)> typedFamilies)
    {
        if (member.Equals(new DescriptionMember(typeof(IVentilationEquipmentForCalculations), PresenceType.NotNullCollection)))
        {
            // Only the equipment list decides a rebuild: false only when no incoming families and
            // no held equipment, e.g. 0 and 0, and true as soon as either side has one or more.
            return typedFamilies.Count != 0 || VentilationEquipment.Count != 0;
        }
        else if (member.Equals(new DescriptionMember(typeof(IGlobalTransformationMatrix), PresenceType.NotNull))) { }
            
        else if (member.Equals(new DescriptionMember(typeof(ITaggedCrossSectionAreas), PresenceType.NotNull))) { }
            
        else if (member.Equals(new DescriptionMember(typeof(IProductName), PresenceType.NotNull))) { }
            
        // The matrix, the cross-section areas and the name all reach this line, so a change to
        // them alone never asks for a rebuild.
        return false;
    }

    /// <summary>
    /// members[0] is a list of family facades cast to the equipment type and copied with ToList;
    /// members[1] to members[3] are cast directly to the single-value types.
    /// </summary>
    private static IProductInstanceDescription CreateFromMembers(ProductInstanceId id, IReadOnlyList<Object> members)
    {
        return new InstanceForVentilationTreeBuild(id, ((IReadOnlyList<IFamilyFacadeBase>)members[0]).Cast<IVentilationEquipmentForCalculations>().ToList(), (IGlobalTransformationMatrix)members[1], (ITaggedCrossSectionAreas)members[2], (IProductName)members[3]);
    }
}
