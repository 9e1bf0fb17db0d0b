/*
 * Describes a product by its name and an optional checks family, registered in a shared static map
 * with CreateFromMembers so the product can be built from a generic member list. The name comes
 * from members[0], and the checks come from members[1], a list of family facades reduced to one
 * nullable value. NeedRebuild decides a rebuild only for the checks member, and Equals compares
 * id, name and checks, treating two null checks as equal.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.Ventilation.Descriptions;

[GeneratedDescriptionImplementation]
public sealed class ProductWithChecks : ProductDescriptionBase, IProductWithChecks, IEquatable<ProductWithChecks>, INeedRebuildProvider
{
    public ProductWithChecks(RepositoryObjectId id, IProductName Name, IChecks? Checks) : base(id)
    {
        this.Name = Name;
        this.Checks = Checks;
    }

    public IProductName Name { get; }
    public IChecks? Checks { get; }

    static ProductWithChecks()
    {
        GeneratedDescriptionsMap<ProductDescriptionInfo>.AddDescription(typeof(IProductWithChecks), new ProductDescriptionInfo(new DescriptionMember[]
        {
            new DescriptionMember(typeof(IProductName), PresenceType.NotNull),
            new DescriptionMember(typeof(IChecks), PresenceType.NotNullCollection),
        }, CreateFromMembers));
    }

    public bool Equals(ProductWithChecks? other)
    {
        if (ReferenceEquals(other, null)) return false;
        if (ReferenceEquals(this, other)) return true;
        if (GetType() != other.GetType()) return false;

        // The two-argument Equals is the static object.Equals, which gives true when both checks
        // are null, false when only one is, and otherwise calls the instance Equals.
        return Id.Equals(other.Id) && Name.Equals(other.Name) && Equals(Checks, other.Checks);
    }

    public override bool Equals(object? obj) => Equals(obj as ProductWithChecks);

    public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId FamilyId, Type Type)> typedFamilies)
    {
        if (member.Equals(new DescriptionMember(typeof(IProductName), PresenceType.NotNull))) return false;
        // A change to the name is answered above, so only the checks member can ask for a rebuild.
        if (member.Equals(new DescriptionMember(typeof(IChecks), PresenceType.NotNullCollection)))
        {
            if (!ReferenceEquals(Checks, null) && typedFamilies.Count != 1) return true;
            if (ReferenceEquals(Checks, null) && typedFamilies.Count != 0) return true;
            // No rebuild when the held state matches the incoming count: checks held with exactly
            // one incoming family, or no checks with none incoming. Held checks with 0 or 2
            // incoming, or no checks with 1 incoming, return true.
            return false;
        }
        return false;
    }

    private static IProductDescription CreateFromMembers(RepositoryObjectId id, IReadOnlyList<Object> members)
    {
        // members[1] is the list of family facades registered for IChecks; FirstOrDefault reduces
        // it to the single nullable Checks value.
        return new ProductWithChecks(id, (IProductName)members[0], ((IReadOnlyList<IFamilyFacadeBase>)members[1]).FirstOrDefault<IChecks>());
    }
}
