/*
 * Describes a product by a list of ventilation-equipment families and its product name, and
 * registers that shape in a shared static map with CreateFromMembers so a product can be built
 * from a generic member list. The registration order, equipment first and name second, is the
 * index order CreateFromMembers reads, so the two must change together. Equals compares the id,
 * the equipment lists in order and the name. NeedRebuild answers true only for the equipment
 * member, and only when either the incoming family set or the held list has entries.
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
public sealed class ProductWithVentilationEquipments : ProductDescriptionBase, IProductWithVentilationEquipments, IEquatable<ProductWithVentilationEquipments>, INeedRebuildProvider
{
    /// <summary>
    /// The equipment list and the name are stored as given, without a copy or a null check.
    /// </summary>
    public ProductWithVentilationEquipments(RepositoryObjectId id, IReadOnlyList<IVentilationEquipmentForCalculations> VentilationEquipments, IProductName Name) : base(id)
    {
        this.VentilationEquipments = VentilationEquipments;
        this.Name = Name;
    }

    public IReadOnlyList<IVentilationEquipmentForCalculations> VentilationEquipments { get; }
    public IProductName Name { get; }

    /// <summary>
    /// A static constructor runs once, before the type is first used, so the registration is in
    /// place before any instance exists.
    /// </summary>
    static ProductWithVentilationEquipments()
    {
        GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IProductWithVentilationEquipments), new ProductDescriptionInfo(new DescriptionMember[]
        {
            new DescriptionMember(typeof(IVentilationEquipmentForCalculations), PresenceType.NotNullCollection),
            new DescriptionMember(typeof(IProductName), PresenceType.NotNull),
        }, CreateFromMembers));
    }

    public bool Equals(ProductWithVentilationEquipments? other)
    {
        if (ReferenceEquals(other, null)) return false;
        if (ReferenceEquals(this, other)) return true;
        if (GetType() != other.GetType()) return false;

        // SequenceEqual compares the equipment lists item by item, so the same equipment in a
        // different order makes two products unequal.
        return
            Id.Equals(other.Id) &&
            VentilationEquipments.SequenceEqual(other.VentilationEquipments) &&
            Name.Equals(other.Name);
    }

    public override bool Equals(object? obj) => Equals(obj as ProductWithVentilationEquipments);

    public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId FamilyId, Type Type)> typedFamilies)
    {
        if (member.Equals(new DescriptionMember(typeof(IVentilationEquipmentForCalculations), PresenceType.NotNullCollection)))
        {
            // The result is false only when no families come in and none are held; for example 0
            // incoming with 2 held returns true.
            return typedFamilies.Count != 0 || VentilationEquipments.Count != 0;
        }
        else if (member.Equals(new DescriptionMember(typeof(IProductName), PresenceType.NotNull))) { }
            
        // The name member, and any other member, reaches this line and never forces a rebuild.
        return false;
    }

    /// <summary>
    /// members[0] is the list of family facades cast to the equipment type, and members[1] is the
    /// product name, matching the registration order.
    /// </summary>
    private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<Object> members)
    {
        return new ProductWithVentilationEquipments(id, ((IReadOnlyList<IFamilyFacadeBase>)members[0]).Cast<IVentilationEquipmentForCalculations>(), (IProductName)members[1]);
    }
}
