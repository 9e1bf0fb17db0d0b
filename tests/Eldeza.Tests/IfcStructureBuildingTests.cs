/*
 * Builds an IFC project transfer object by hand: a storey with a level and two walls sharing one
 * global id. The open project's structure builder runs on it inside one repository transaction.
 * The test then checks the components, instances, level relations and reported errors of the
 * result. Other tests cover the class name classification cache, a level's boundary and the family
 * the family creator makes for a building. The helpers at the end produce minimal instances and a
 * one-triangle shell.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Color = Eldeza.CommonValueObjects.Color;
using Eldeza.Container.Implementation;
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.IfcImport.Primitives;
using Eldeza.IfcMapping;
using Eldeza.IfcStructureBuilding;
using Eldeza.IfcStructureBuilding.IfcObjectInfo;
using Eldeza.IfcStructureBuilding.IfcObjectInfo.Families;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ObjectsClassification;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.IfcStructureBuilding: an IFC project (as the IFC helper hands it, Eldeza.IfcImport.Primitives's transfer types) built into the model structure by the open
/// project's structure builder, with the families its family creator and Eldeza.Import.CommandHandlers's families mapper make.
/// </summary>
public sealed class IfcStructureBuildingTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_wall_in_a_storey_becomes_an_instance_of_its_component_in_the_storeys_level()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var builder = new Factory<IConcurrentIfcStructureBuilder>().Create(project);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Collects the builder's errors; the duplicate-id message is asserted from it.
        var errors = new UniqueErrorsCollector();
        // The dictionary mapping 1 and 2 to 0 pairs the walls' positions in the instance array
        // with the storey's, and the assertions below expect both walls in the storey.
        var dto = new IfcProjectDataTransferObject(new StringIfcGuid("3YvctVUKr0kugbFTf53O9L"), IfcVersion.Ifc4,
            new[]
            {
                Instance("IfcBuildingStorey", "0YvctVUKr0kugbFTf53O9L", new LevelDto("L1", "Level 1", 1000, 2000, 5000, 8000)),
                Instance("IfcWall", "1YvctVUKr0kugbFTf53O9L", null, Box()),
                Instance("IfcWall", "1YvctVUKr0kugbFTf53O9L", null, Box()),
            },
            Array.Empty<string>(), new Dictionary<int, int>(), new Dictionary<int, int> { [1] = 0, [2] = 0 }, new Dictionary<int, int>(), new Dictionary<int, int>());
        // Assigned inside the transaction delegate; null! only quiets the nullable check until
        // then.
        IfcModelStructure structure = null!;

        // The structure is built with the transaction's access, and the assertion requires the
        // transaction to succeed.
        Assert.True(repository.TryExecuteTransaction(access => structure = builder.BuildStructure(access, dto, ConstantSet<string>.Empty,
            IfcPropertiesImportMode.AllIfcProperties, errors), new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));

        // Parses the same strings into IfcGuid values for the lookups in the level relations.
        IfcGuid.TryCreateFromBase64String("0YvctVUKr0kugbFTf53O9L", out var storey);
        IfcGuid.TryCreateFromBase64String("1YvctVUKr0kugbFTf53O9L", out var wall);
        // The two walls share one component; the second one's repeated id is replaced and reported.
        Assert.Equal(2, structure.Components.Count);
        // There are three instances: the storey and both walls.
        Assert.Equal(3, structure.Instances.Count);
        // The first wall is found under its own id and the second under the id its instance now
        // carries. Both map to the storey.
        Assert.Equal(new[] { storey, storey }, new[] { structure.InstanceInLevelRelations[wall], structure.InstanceInLevelRelations[structure.Instances[2].IfcGlobalId] });
        Assert.Contains("IFC-модель содержит компоненты с дубликатами идентификаторов (Guid).", errors.GetAll());
        // The first wall keeps its single shell.
        Assert.Equal(1, structure.Instances[1].GraphicShells.Count);
    }

    /// <summary>
    /// Lookup is by exact, case-sensitive name, so lower-case "ifcwall" falls back to Other.
    /// </summary>
    [Theory]
    [InlineData("IfcStair", Classification.Stair)]
    [InlineData("IfcStairFlight", Classification.StairFlight)]
    [InlineData("IfcFurniture", Classification.Furnishing)]
    [InlineData("ifcwall", Classification.Other)]
    public void An_ifc_class_name_is_classified_by_exact_name(string className, Classification classification)
    {
        var cache = new ConcurrentIfcInstanceClassificationCache();

        Assert.Equal(classification, cache.GetClassificationOrDefault(className));
    }

    [Fact]
    public void A_storey_of_a_model_without_shapes_has_no_boundary_and_a_level_extent_is_read_in_metres()
    {
        // Infinite minimums and NaN maximums, the level a model without shapes gives, yield no
        // boundary.
        Assert.False(new LevelDto("L", "N", double.PositiveInfinity, double.PositiveInfinity, double.NaN, double.NaN).TryGetBoundary(out _));
        // The x extent runs from 1000 to 5000, a difference of 4000, which the next line reads as
        // 4 metres.
        Assert.True(new LevelDto("L", "N", 1000, 2000, 5000, 8000).TryGetBoundary(out var boundary));
        // The difference is cast to Meter and compared to 9 decimal places.
        Assert.Equal(4.0, ((Prisarix.Common.InternationalSystemOfUnits.Meter)(boundary.MaxX - boundary.MinX)).Value, 9);
    }

    [Fact]
    public void The_family_creator_puts_a_buildings_name_under_the_field_id_of_the_building_facade()
    {
        using var application = new StartedApplication(_dataFolder);
        var creator = new Factory<IConcurrentIfcFamilyCreator>().Create(application.Lifetime);

        var family = creator.CreateBuildingFamily("B1");

        // The family's description is a predefined family description whose interface type is the
        // building interface.
        Assert.Equal(typeof(Eldeza.ModelsRepository.BasicData.Building.IBuilding), ((Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyDescription)family.FamilyDescription).IfaceType);
        // The building's name is stored under the field id "Number".
        Assert.Equal("B1", family.PropertyValuesByDataValueFieldId[new DataValueFieldId("Number")]);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// An instance with no property sets, identity transform, the class name passed again, an
    /// optional level and the given shells. The remaining values are null.
    /// </summary>
    private static ObjectInstanceDataTransferObject Instance(string className, string guid, LevelDto? level, params TransformedShellEntityDataTransferObject[] shells) =>
        new(new IfcObjectClass(className), Array.Empty<PropertySetDataTransferObject>(), shells, null, TransformationDataTransferObject.Identity,
            new StringIfcGuid(guid), className, level, null, null, null);

    /// <summary>
    /// One triangle with corners 1000 units apart along x and y, a default colour and identity
    /// transform.
    /// </summary>
    private static TransformedShellEntityDataTransferObject Box() =>
        new(new ShellEntityDataTransferObject(new MeshDataTransferObject(
            new[] { new Position3DDataTransferObject(0, 0, 0), new Position3DDataTransferObject(1000, 0, 0), new Position3DDataTransferObject(0, 1000, 0) }, new[] { 0, 1, 2 }),
            new Color()), TransformationDataTransferObject.Identity);
}
