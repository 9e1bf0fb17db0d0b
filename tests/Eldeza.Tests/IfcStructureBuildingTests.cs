using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Color = Eldeza.CommonValueObjects.Color;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.GraphicPrimitives.DTO;
using Eldeza.IfcImport.Primitives;
using Eldeza.IfcStructureBuilding;
using Eldeza.IfcStructureBuilding.IfcObjectInfo;
using Eldeza.IfcStructureBuilding.IfcObjectInfo.Families;
using Eldeza.MeshDecimation.Comparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ObjectsClassification;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 039: an IFC project (as the IFC helper hands it, 188's transfer types) built into the model structure with
/// the project lifetime's classification cache and mesh comparer; the families mapper (154) and the family
/// creator's schema (005) are not in the build, so the test gives the families.
/// </summary>
public sealed class IfcStructureBuildingTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_wall_in_a_storey_becomes_an_instance_of_its_component_in_the_storeys_level()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var errors = new UniqueErrorsCollector();
        var builder = new IfcProjectInfoBuilder(errors, new Factory<IConcurrentIfcInstanceClassificationCache>().Create(project), new Families(),
            new Families(), new CompressedMeshProvider(new Factory<IDeterministicMeshEqualityComparer>().Create(project)));

        builder.AddInstance(Instance("IfcBuildingStorey", "0YvctVUKr0kugbFTf53O9L", new LevelDto("L1", "Level 1", 1000, 2000, 5000, 8000)), 0);
        builder.AddInstance(Instance("IfcWall", "1YvctVUKr0kugbFTf53O9L", null, Box()), 1);
        builder.AddInstance(Instance("IfcWall", "1YvctVUKr0kugbFTf53O9L", null, Box()), 2);
        var structure = IfcModelStructureBuilder.BuildStructure(builder.Build().Components,
            new Dictionary<int, int>(), new Dictionary<int, int> { [1] = 0, [2] = 0 }, new Dictionary<int, int>());

        IfcGuid.TryCreateFromBase64String("0YvctVUKr0kugbFTf53O9L", out var storey);
        IfcGuid.TryCreateFromBase64String("1YvctVUKr0kugbFTf53O9L", out var wall);
        // The two walls share one component; the second one's repeated id is replaced and reported.
        Assert.Equal(2, structure.Components.Count);
        Assert.Equal(3, structure.Instances.Count);
        Assert.Equal(new[] { storey, storey }, new[] { structure.InstanceInLevelRelations[wall], structure.InstanceInLevelRelations[structure.Instances[2].IfcGlobalId] });
        Assert.Equal("IFC-модель содержит компоненты с дубликатами идентификаторов (Guid).", Assert.Single(errors.GetAll()));
        Assert.Equal(1, structure.Instances[1].GraphicShells.Count);
    }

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
        Assert.False(new LevelDto("L", "N", double.PositiveInfinity, double.PositiveInfinity, double.NaN, double.NaN).TryGetBoundary(out _));
        Assert.True(new LevelDto("L", "N", 1000, 2000, 5000, 8000).TryGetBoundary(out var boundary));
        Assert.Equal(4.0, ((Prisarix.Common.InternationalSystemOfUnits.Meter)(boundary.MaxX - boundary.MinX)).Value, 9);
    }

    [Fact]
    public void The_family_creator_puts_a_buildings_name_under_the_field_id_of_the_building_facade()
    {
        using var application = new StartedApplication(_dataFolder);
        var creator = new Factory<IConcurrentIfcFamilyCreator>().Create(application.Lifetime);

        var family = creator.CreateBuildingFamily("B1");

        Assert.Equal(typeof(Eldeza.ModelsRepository.BasicData.Building.IBuilding), ((Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyDescription)family.FamilyDescription).IfaceType);
        Assert.Equal("B1", family.PropertyValuesByDataValueFieldId[new DataValueFieldId("Number")]);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static ObjectInstanceDataTransferObject Instance(string className, string guid, LevelDto? level, params TransformedShellEntityDataTransferObject[] shells) =>
        new(new IfcObjectClass(className), Array.Empty<PropertySetDataTransferObject>(), shells, null, TransformationDataTransferObject.Identity,
            new StringIfcGuid(guid), className, level, null, null, null);

    private static TransformedShellEntityDataTransferObject Box() =>
        new(new ShellEntityDataTransferObject(new MeshDataTransferObject(
            new[] { new Position3DDataTransferObject(0, 0, 0), new Position3DDataTransferObject(1000, 0, 0), new Position3DDataTransferObject(0, 1000, 0) }, new[] { 0, 1, 2 }),
            new Color()), TransformationDataTransferObject.Identity);

    /// <summary>
    /// Gives each predefined family its own empty description, and maps no property sets.
    /// </summary>
    private sealed class Families : IConcurrentIfcFamilyCreator, IIfcObjectFamiliesMapper
    {
        private static readonly Dictionary<string, FamilyFacadeId> Ids = new();

        private static IfcFamilyInfo Family(string name)
        {
            lock (Ids)
            {
                if (!Ids.TryGetValue(name, out var id))
                {
                    Ids.Add(name, id = new FamilyFacadeId(Guid.NewGuid()));
                }

                return new IfcFamilyInfo(TableViewProfileDataBuildingTests.Facade.Of<IFamilyDescription>(("FacadeId", id), ("Properties", Array.Empty<IPropertyDescription>())),
                    ConstantDictionary<DataValueFieldId, object>.Empty);
            }
        }

        public IfcFamilyInfo CreateProductNameFamily(string name) => Family("ProductName");

        public IfcFamilyInfo CreateIfcGlobalIdFamily(IfcGuid ifcGlobalId) => Family("IfcGlobalId");

        public IfcFamilyInfo CreateImportedProductKindFamily() => Family("Kind");

        public IfcFamilyInfo CreateClassificationFamily(Classification classification, Discipline discipline) => Family("Classification");

        public IfcFamilyInfo CreateBuildingFamily(string buildingName) => Family("Building");

        public IfcFamilyInfo CreateLevelFamily(string levelName, string levelLabel, Boundary boundary) => Family("Level");

        public IfcFamilyInfo CreatePlacementFamily(TransformationMatrix transformation) => Family("Placement");

        public ConstantList<IfcFamilyInfo> MapToFamilies(ReadOnlyList<PropertySetDataTransferObject> propertySets, IfcObjectClass ifcObjectClass) =>
            ConstantList<IfcFamilyInfo>.Empty;
    }
}
