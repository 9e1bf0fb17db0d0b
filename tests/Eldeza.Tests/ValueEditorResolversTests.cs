using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CommonValueObjects;
using Eldeza.Container.Implementation;
using Eldeza.EventBroker;
using Eldeza.ExpressionEditor.Visualization;
using Eldeza.HVAC.ValueObjects;
using Eldeza.MeshCompression;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ProductSelectionSet;
using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Electricity;
using Prisarix.Common.ValueObjects.HVAC;
using Prisarix.Common.ValueObjects.Lighting;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CommonValueObjects.Editors's value editors as the property grids take them (the editor resolvers Eldeza.PropertyPage.Gui's registrator puts in the
/// container): the type of a unit property of a product selected on the property page, and each other value type the
/// resolvers handle (units, scalars, optional dates and lengths, graphic state, mesh, a tree item's formula, a graphic
/// symbol, a file path, a list of speed-pressure or flow-pressure pairs), is answered by its own registered resolver, which
/// answers for that type only.
/// </summary>
[Collection(nameof(PipelineTests))]
public sealed class ValueEditorResolversTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_unit_properties_of_a_selected_product_and_each_other_value_type_get_their_own_editor_resolver()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductId productId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Fan", null);
            product.GetOrAddFamily<IHeightFromLevelMark>();
            productId = product.Id;
        }, TransactionDescription.AddingProduct));
        var grid = new Factory<IConcurrentProjectPropertyGridViewModel>().Create(project);
        var resolvers = new Factory<IReadOnlyList<IEditorResolver>>().Create(project);

        var publisher = new Factory<IConcurrentEventPublisher>().Create(project);
        var selectedAt = DateTime.MinValue;
        var height = await Poll.Value(() =>
        {
            var shown = grid.ObjectDescription?.PropertyDescriptions.FirstOrDefault(p => p.GetPropertyType() == typeof(Meter));
            if (shown is null && DateTime.UtcNow - selectedAt > TimeSpan.FromSeconds(2))
            {
                publisher.Publish(typeof(object), new SelectionSetChangedEventArgs(productId.AsUntyped(), this));
                selectedAt = DateTime.UtcNow;
            }

            return shown;
        });

        var unitTypes = new[]
        {
            height.GetPropertyType(), typeof(Pascal), typeof(Kilogram), typeof(SquareMeter), typeof(Angle), typeof(Speed),
            typeof(VolumetricFlow), typeof(Power), typeof(Time), typeof(Current), typeof(LinearWeight), typeof(Luminance),
            typeof(LuminousFlux), typeof(WireResistivity), typeof(OptionalLength), typeof(Money), typeof(Distance), typeof(Pressure),
            typeof(PrincipalAngle), typeof(NonNegativeScalar), typeof(PositiveScalar), typeof(ZeroToOneScalar), typeof(Resistance),
            typeof(CalendarTimeInterval), typeof(ParametricGraphicState), typeof(CompressedMesh), typeof(OptionalLengthRange),
            typeof(FilePath)
        };
        // Some other resolvers' checks touch WPF types, which do not load here: each value type's own resolver is found
        // by name among the registered ones and asked.
        var resolverTypes = unitTypes.Select(type => (Type: type, Resolver: type.Name + "EditorResolver")).Concat(new[]
        {
            (typeof(NullableWrapperOfStruct<DateTime>), "NullableWrapperOfStructDateTimeEditorResolver"),
            (typeof(NullableWrapperOfStruct<MonthYearDate>), "NullableWrapperOfStructMonthYearDateEditorResolver"),
            (typeof(NullableWrapperOfStruct<YearDate>), "NullableWrapperOfStructYearDateEditorResolver"),
            (typeof(ReferenceValueFormulaOfTreeItem), "ReferenceValueFormulaEditorResolver"),
            (typeof(GraphicSymbolPath), "GraphicSymbolEditorResolver"),
            (typeof(List<SpeedPressurePair>), "SpeedPressurePairEditorResolver"),
            (typeof(VolumetricFlowPressurePair[]), "VolumetricFlowPressurePairEditorResolver")
        });
        foreach (var (type, name) in resolverTypes)
        {
            var resolver = Assert.Single(resolvers, r => r.GetType().Name == name);
            Assert.True(resolver.IsSupport(type));
            Assert.False(resolver.IsSupport(typeof(Length)));
        }
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
