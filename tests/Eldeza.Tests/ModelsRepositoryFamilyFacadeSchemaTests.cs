/*
 * The family facade schema is resolved from the application lifetime of a StartedApplication, with
 * no project opened. The tests check the mapping between facade types and ids in both directions,
 * and how unknown types and unknown ids are treated. A fixed facade id is compared against what
 * the schema reports for IBuilding. Dispose deletes the temporary folder of each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ModelsRepository.Implementation's family facade schema as the application lifetime built as Init builds it gives it.
/// </summary>
public sealed class ModelsRepositoryFamilyFacadeSchemaTests : IDisposable
{
    /// <summary>
    /// The facade id that the schema is expected to give IBuilding.
    /// </summary>
    private static readonly FamilyFacadeId BuildingId = new(new Guid("51E6867B-F898-4E0D-84B5-0449D75E2476"));

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void A_facade_is_mapped_to_its_family_and_a_property_to_its_field_id()
    {
        using var application = new StartedApplication(_dataFolder);
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(application.Lifetime);

        // The description is looked up by type; the ! marks it for the compiler as not null.
        var description = schema.GetPredefinedFamilyDescription(typeof(IBuilding))!;
        Assert.Equal(BuildingId, description.FacadeId);
        Assert.Equal(typeof(IBuilding), schema.GetTypeByFamilyId(BuildingId));
        // IBuilding's id is among the facades whose type derives from IDrawable.
        Assert.Contains(BuildingId, schema.GetFacadeIdsByBaseType(typeof(IDrawable)).AsEnumerable());
        // The field id "Number" maps to the BuildingName property, so field ids and property names
        // differ.
        Assert.Equal(nameof(IBuilding.BuildingName),
            ((IPredefinedFamilyPropertyDescription) description.GetPropertyDescription(new DataValueFieldId("Number"))).PropertyInfo.Name);
    }

    [Fact]
    public void An_unknown_facade_type_is_refused_and_an_unknown_id_is_described_as_unknown()
    {
        using var application = new StartedApplication(_dataFolder);
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(application.Lifetime);

        // An unregistered type throws KeyNotFoundException, while an unknown id gets a description
        // with NotAppendable accessibility.
        Assert.Throws<KeyNotFoundException>(() => schema.GetPredefinedFamilyDescription(typeof(string)));
        Assert.Equal(FamilyAccessibility.NotAppendable,
            schema.GetPredefinedFamilyDescription(new FamilyFacadeId(Guid.NewGuid()))!.Accessibility);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
