/*
 * Builds three route variants that differ in joint elements and trace length. It sorts them with
 * the joint-elements-count comparer the project's provider gives, once in each order. All three
 * share one connection point and one trace info, so only the element list and the length tell them
 * apart.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;
using Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsSorting;
using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;
using Eldeza.Container.Implementation;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadAutomaticTraceRouting.Commands: the route variants the selection window lists, sorted by the comparer a project's comparer provider gives.
/// </summary>
public sealed class CadAutomaticTraceRoutingCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Each call makes a product id from two fresh Guids.
    /// </summary>
    private static ProductId NewId() => new(new(new(Guid.NewGuid()), new(Guid.NewGuid())));

    [Fact]
    public async Task Variants_sort_by_the_metric_then_by_the_shorter_trace_and_descending_turns_the_order_round()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var size = Length.CreateOrThrow(Meter.FromMeter(0.2));
        // The point sits at the origin with identity axes and an elliptical profile of 0.2 m by
        // 0.2 m.
        var point = new ConnectionPointParameters(new TransformationMatrix(new Position3D(Meter.FromMeter(0), Meter.FromMeter(0), Meter.FromMeter(0)), new(1, 0, 0), new(0, 1, 0), new(0, 0, 1)),
            PipeProfileType.Ellipse, size, size, 0);
        var connection = new ConnectionForJointElement(default, point);
        // The elbow is the only joint element here. A variant's joint count is the number of
        // elbows in its list.
        var elbow = new AutomaticTraceElement(new TypedJointElement(JointElementType.Elbow, new JointElement(NewId(), Angle.HalfPi, point, point, Distance.Zero)));
        var straight = new AutomaticTraceElement(new StraightElement(NewId(), point, size));
        var info = new RouteTraceInfo(NewId(), new JointElementsCatalog(ConstantDictionary.CreateBuilder<ProductId, JointElementInfo>().MoveToConstant()),
            new TraceProductsInfo(new TracesCatalog(ConstantDictionary.CreateBuilder<ProductId, TraceInfo>().MoveToConstant()), Array.Empty<ProductId>()), null!, null!, null!);
        // Length is given in meters. The variant is built without preview data, so only the route,
        // the info and the length matter.
        AutomaticTraceVariantViewModel Variant(double length, ConstantList<AutomaticTraceElement> elements) => AutomaticTraceVariantViewModel.CreateWithoutVariantPreviewData(
            new AutomaticTraceRoute(elements, new AutomaticTraceRouteTerminalConnections(connection, connection)), info, Distance.CreateOrThrow(Meter.FromMeter(length)), "no preview");
        // longElbow is 5 m with one elbow, straightOnly is 7 m with none, and shortElbow is 3 m
        // with one.
        var (longElbow, straightOnly, shortElbow) = (Variant(5, ConstantList.Create(straight, elbow)), Variant(7, ConstantList.Create(straight)), Variant(3, ConstantList.Create(elbow, straight)));
        var provider = new Factory<IConcurrentAutomaticTraceVariantComparerProvider>().Create(project);

        object[] Sorted(SortingOrder order)
        {
            var variants = new object[] { longElbow, straightOnly, shortElbow };
            // The array is object-typed, so the comparer is used through its non-generic form.
            Array.Sort(variants, provider.GetComparer(AutomaticTraceVariantMetric.JointElementsCount, order));
            return variants;
        }

        // Ascending order puts 0 joints first (straightOnly). The two one-elbow variants are then
        // ordered by length, 3 m before 5 m.
        Assert.Equal(new object[] { straightOnly, shortElbow, longElbow }, Sorted(SortingOrder.ByAscending));
        // Descending order reverses the whole ordering, tie-break included: 5 m, 3 m, then the 7 m
        // variant with no joints.
        Assert.Equal(new object[] { longElbow, shortElbow, straightOnly }, Sorted(SortingOrder.ByDescending));
    }

    public void Dispose() => StartedApplication.DeleteDataFolder(_dataFolder);
}
