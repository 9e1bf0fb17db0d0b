/*
 * Checks predefined family facades through a local IPipe declaration and its Pipe record. It
 * covers the facade type and attribute they resolve to, their presence, a one-of id over products
 * and instances, and a static map of generated descriptions.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.ModelsRepository.PredefinedFamilies: a predefined family's facade found by its declaration, its presence, the ids a reference
/// property holds, and the map of generated descriptions.
/// </summary>
public sealed class PredefinedFamiliesTests
{
    private static RepositoryObjectId NewId() => new(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));

    [Fact]
    public void A_facade_is_typed_by_its_declared_predefined_family_and_its_presence_by_the_family_id()
    {
        // Pipe implements IPipe, which carries the PredefinedFamily attribute.
        var facade = new Pipe(new FamilyId(NewId()));

        Type declared = facade.GetPredefinedFamilyFacadeType();
        var family = (PredefinedFamilyAttribute)Attribute.GetCustomAttribute(declared, typeof(PredefinedFamilyAttribute))!;

        Assert.Equal(typeof(IPipe), declared);
        // The attribute takes the id as a braced string, and it equals the Guid built from the
        // same digits without braces.
        Assert.Equal(new FamilyFacadeId(new Guid("5A0C2E1F-3B3D-4C84-9F1E-2D6B7A8C9D01")), family.FacadeId);
        Assert.Equal("Pipe", family.Name);
        // A presence holds the family id and the concrete record type, yet reports the facade
        // interface as its actual family type.
        Assert.Equal(new Presence<IPipe>(facade.FamilyId, typeof(Pipe)), facade.AsPresence<IPipe>());
        Assert.Equal(typeof(IPipe), facade.AsPresence<IPipe>().ActualFamilyType);
    }

    [Fact]
    public void A_referenced_object_id_answers_by_its_kind_and_refuses_other_ids()
    {
        var product = new ProductId(NewId());

        // A product id takes the first function; the instance function is not called.
        Assert.Equal("product", OneOfReferencedObjectIds.FromTypedId(product).GetResultFrom(id => id.Equals(product) ? "product" : "?", _ => "instance"));
        // A family id is neither a product nor an instance, so it is refused.
        Assert.Throws<ArgumentException>(() => OneOfReferencedObjectIds.FromTypedId(new FamilyId(NewId())));
        // The default value holds no id, and GetResultFrom throws on it.
        Assert.Throws<InvalidOperationException>(() => default(OneOfReferencedObjectIds).GetResultFrom(_ => 0, _ => 1));
    }

    [Fact]
    public void A_description_is_mapped_once()
    {
        // The factory is never called here; only the member list is read back.
        var info = new InstanceDescriptionInfo(new[] { new DescriptionMember(typeof(IPipe), PresenceType.Presence) }, (_, _) => null!);
        // The map is static and keyed by this test class, so the add succeeds only once per
        // process, and a second add for the same key throws.
        GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(typeof(PredefinedFamiliesTests), info);

        Assert.Equal(typeof(IPipe), GeneratedDescriptionsMap<InstanceDescriptionInfo>.Map[typeof(PredefinedFamiliesTests)].Members[0].FamilyType);
        Assert.Throws<InvalidOperationException>(() => GeneratedDescriptionsMap<InstanceDescriptionInfo>.AddDescription(typeof(PredefinedFamiliesTests), info));
    }

    [PredefinedFamily("{5A0C2E1F-3B3D-4C84-9F1E-2D6B7A8C9D01}", "Pipe")]
    public interface IPipe : ISingleFamilyFacade;

    private sealed record Pipe(FamilyId FamilyId) : IPipe;
}
