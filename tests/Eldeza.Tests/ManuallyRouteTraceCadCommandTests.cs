/*
 * Routing services are resolved against a project opened in a StartedApplication that uses a
 * temporary folder for each test instance. The selector test is the exception: it needs no
 * application and builds product ids and profile matches in memory. The command test goes into the
 * host's document manager and command table and closes the document it opened. The fixation tests
 * move the base point and the current values in a set order, because each step changes what the
 * next Fix returns. The provider test walks the routing information through its cycle: record a
 * point, read it back, then Reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Implementation.Project;
using Eldeza.CadManualTraceRouting.Commands;
using Eldeza.CadTraceRouting.Common.JointElementSelectionProfile;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TraceRouting.Controls;
using Eldeza.TraceRouting.DataCache;
using Eldeza.TraceRouting.PointFixation;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadManualTraceRouting.Commands's manual trace routing command, on the host's command table through Eldeza.CadCommands.Implementation's mapper. Then the rules the routing
/// rests on: the point fixations of a project (the elevation above the construction's base point), the choice of the
/// joint elements of the top priority by the selection profile's rules, and the routing state's connection points.
/// </summary>
public sealed class ManuallyRouteTraceCadCommandTests : IDisposable
{
    /// <summary>
    /// A unique temporary folder for each test instance, deleted in Dispose.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The command's run from the host's table is in JointElementsSelectionProfileHandlersTests.
    /// </summary>
    [Fact]
    public async Task The_command_is_on_the_host_s_command_table_and_among_the_project_s_document_commands_for_a_model_view()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Opens a model view in the host; its document is closed at the end of the test.
        var (parameters, _) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);

        // Exactly one provider must carry the name ELDEZA_ADDTRACE, since Single throws if there
        // are none or several.
        var command = new Factory<IReadOnlyCollection<IConcurrentProjectDocumentCadCommandProvider>>().Create(project)
            .Single(p => p.CommandDescription.Name == "ELDEZA_ADDTRACE").ProjectDocumentCommand;

        Assert.IsType<ManuallyRouteTraceCadCommand>(command);
        // CanExecute is asked with the opened view's product data entry.
        Assert.True(command.CanExecute(new ProjectDocumentCommandCanExecuteParameters(parameters.ProductDataEntry), out _));
        // The host also lists the command, under the group ELDEZA_COMMON.
        Assert.Contains(application.Host.CadCommandManager.Commands, c => (c.Group, c.Name) == ("ELDEZA_COMMON", "ELDEZA_ADDTRACE"));
        // Close must return true, so the view's document can still be closed after the checks.
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    [Fact]
    public async Task The_elevation_fixation_holds_the_height_above_the_base_point_follows_the_route_and_keeps_it_when_rebased()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var manager = new Factory<IConcurrentPointFixationManager>().Create(project);
        // Index 0 is expected to be the free fixation, and Fix returns the point unchanged for it.
        var free = manager.PointFixations[0];
        var elevation = manager.PointFixations.Single(f => f.FixationType == PointFixationType.Elevation);

        // Base point at z=1. The 2 m elevation is measured from it, so a fixed point lands at
        // z=1+2=3.
        manager.UpdateBasePoint(At(0, 0, 1));
        elevation.Value = Meter.FromMeter(2);
        // Fixing (5,6,0) keeps x and y and sets z to 3.
        var fixedStart = elevation.Fix(At(5, 6, 0));
        // A cursor at z=4.5 makes the elevation follow it: 4.5-1 = 3.5 m above the base point.
        manager.UpdateValues(At(9, 9, 4.5));
        var followed = elevation.Value;
        // Rebasing to z=1.5 keeps fixed positions, so the absolute height 4.5 stays. The next Fix
        // gives (1,1,4.5), not 1.5+3.5=5.
        manager.ChangeBasePointKeepingFixedPositions(At(0, 0, 1.5));

        Assert.Equal(PointFixationType.Free, free.FixationType);
        Assert.Equal(At(5, 6, 0), free.Fix(At(5, 6, 0)));
        Assert.Equal(At(5, 6, 3), fixedStart);
        Assert.Equal(Meter.FromMeter(3.5), followed);
        Assert.Equal(At(1, 1, 4.5), elevation.Fix(At(1, 1, 0)));
    }

    [Fact]
    public async Task A_fixation_projects_the_cursor_onto_the_direction_and_the_elevation_refuses_a_climbing_one()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var manager = new Factory<IConcurrentPointFixationManager>().Create(project);
        var elevation = manager.PointFixations.Single(f => f.FixationType == PointFixationType.Elevation);
        var alongX = Vector3.XAxis;
        var upwards = Vector3.ZAxis;
        // Cursor (3,4,2) against the X direction: the projection keeps only the X component, 3 m.
        var cursor = new SpaceVector(Meter.FromMeter(3), Meter.FromMeter(4), Meter.FromMeter(2));
        var typed = cursor;
        var climbing = cursor;
        SpaceVector projection = SpaceVector.Zero, typedProjection = SpaceVector.Zero, none = SpaceVector.Zero;

        Assert.True(elevation.TryFix(ref alongX, ref cursor, false, Distance.Zero, ref projection));
        // With the typed flag set, the typed 7 m replaces the cursor's length along the direction.
        Assert.True(elevation.TryFix(ref alongX, ref typed, true, Distance.CreateOrThrow(Meter.FromMeter(7)), ref typedProjection));
        // A direction along Z would change the height, so the elevation fixation returns false.
        Assert.False(elevation.TryFix(ref upwards, ref climbing, false, Distance.Zero, ref none));
        Assert.Equal(new SpaceVector(Meter.FromMeter(3), Meter.FromMeter(0), Meter.FromMeter(0)), projection);
        Assert.Equal(new SpaceVector(Meter.FromMeter(7), Meter.FromMeter(0), Meter.FromMeter(0)), typedProjection);
    }

    [Fact]
    public void Only_the_joint_elements_tied_at_the_best_rule_are_offered_and_a_product_the_profile_does_not_match_ranks_last()
    {
        // Four fresh ids. First, second and third get profile matches; unmatched gets none.
        ProductId first = NewProductId(), second = NewProductId(), third = NewProductId(), unmatched = NewProductId();
        // A lower rule index ranks higher: second and third match rule 1 and beat first on rule 2.
        var comparer = new JointElementProductsByProfileRulePriorityComparer(ConstantDictionary.Create(
            (first, Match(2)), (second, Match(1)), (third, Match(1))));
        // Unmatched sits between the rule-1 products in the input. The result keeps input order
        // among the tied products and drops the rest.
        var products = ConstantList.Create(Named(first), Named(second), Named(unmatched), Named(third));

        var top = TopPriorityJointElementProductsSelector.Select(products, comparer);
        // With only an unmatched product to beat, first wins on rule 2, because an unmatched
        // product ranks last.
        var onlyUnmatched = TopPriorityJointElementProductsSelector.Select(ConstantList.Create(Named(unmatched), Named(first)), comparer);
        // AllProductsEqual ties every product, so the whole list comes back in input order.
        var withoutProfile = TopPriorityJointElementProductsSelector.Select(products, JointElementProductsByProfileRulePriorityComparer.AllProductsEqual);

        Assert.Equal([second, third], Ids(top));
        Assert.Equal([first], Ids(onlyUnmatched));
        Assert.Equal(Ids(products), Ids(withoutProfile));
        // An empty list selects nothing.
        Assert.Equal(0, TopPriorityJointElementProductsSelector.Select(ConstantList<TraceRoutingNamedProduct>.Empty, comparer).Count);
    }

    [Fact]
    public async Task A_point_on_no_product_instance_gives_no_connection_but_is_the_end_position_until_reset()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The traces and joint elements catalogs are empty, so no compatible joint element can be
        // found.
        var provider = new Factory<TracesCatalog, JointElementsCatalog, IInformationToRouteTraceProvider>()
            .Create(project, new TracesCatalog(ConstantDictionary<ProductId, TraceInfo>.Empty), JointElementsCatalog.Empty);

        // A null connection point with a position: no product instance lies under the point, but
        // the position is still recorded as the end.
        await provider.SetPreviousTraceConnectionPointAsync(null, At(1, 2, 3));
        var kept = provider.TryGetEndTracePosition(out var endPosition);
        var previous = provider.GetPreviousTraceConnectionPoint();
        // Reset clears the recorded end position, and afterwards GetTraceIdToInsert throws.
        provider.Reset();

        Assert.True(kept);
        Assert.Equal(At(1, 2, 3), endPosition);
        Assert.Null(previous);
        Assert.Equal(0, provider.GetCompatibleJointElementsInPriorityOrderForPreviousTraceConnection().Count);
        Assert.False(provider.TryGetEndTracePosition(out _));
        Assert.ThrowsAny<Exception>(() => provider.GetTraceIdToInsert());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static Position3D At(double x, double y, double z) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(z));

    /// <summary>
    /// Builds a ProductId from random model and object GUIDs through the chain of id wrappers, so
    /// each call gives a different id.
    /// </summary>
    private static ProductId NewProductId() =>
        new(new InstanceId(new ProductInstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))).DataObjectId));

    /// <summary>
    /// A match of a new joint element type at the given rule index.
    /// </summary>
    private static JointElementsProfileMatch Match(int ruleIndex) => new(new SelectionProfileJointElementType(new FamilyFacadeId(Guid.NewGuid())), ruleIndex);

    /// <summary>
    /// The display name is the id's text.
    /// </summary>
    private static TraceRoutingNamedProduct Named(ProductId id) => new(id, id.ToString());

    /// <summary>
    /// Copies the ids into a List so that xUnit compares them as ordered sequences.
    /// </summary>
    private static List<ProductId> Ids(ConstantList<TraceRoutingNamedProduct> products)
    {
        var ids = new List<ProductId>();
        foreach (var product in products)
        {
            ids.Add(product.ProductId);
        }

        return ids;
    }
}
