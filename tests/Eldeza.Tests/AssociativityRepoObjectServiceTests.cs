using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.AssociativityObjects;
using Eldeza.AssociativityObjects.Services;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.AssociativityObjects;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.AssociativityObjects.Services: the repository object service, as the project's container makes it for a view, moves the selected objects over
/// the traces graph of the view's model: a fitting moved drags the end of its duct, which stretches along its axis and
/// takes the part across it; a move that would turn a duct round, an object with no connection and a model with no data
/// are refused as the service refuses them. The product list is Eldeza.Bim.CacheControllers's project data controller's; the graph is pushed
/// into its cache over the traces graph controller's; its nodes stand for Eldeza.Bim.CacheControllers's trace and joint nodes.
/// </summary>
public sealed class AssociativityRepoObjectServiceTests : IDisposable
{
    private static readonly Prisarix.Common.InternationalSystemOfUnits.Meter Tolerance = Prisarix.Common.InternationalSystemOfUnits.Meter.Epsilon;
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    private readonly Joint _fitting = new(NewInstance(), P(2, 0));
    private readonly Trace _duct = new(NewInstance(), P(0, 0), P(2, 0));

    [Fact]
    public async Task A_fitting_moved_drags_its_duct_which_stretches_along_its_axis_and_shifts_across_it()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var service = ServiceForViewWithGraph(project);

        var result = service.Move(Selection(_fitting.Id), P(2, 0), V(1, 1));

        Assert.Equal(MovementStatus.Success, result.Status);
        var trace = Assert.Single(result.TransformedObjects.Traces);
        Assert.Equal((_duct.Id, P(0, 1), P(3, 1), P(3, 1)), (trace.Id, trace.BeginAxis, trace.EndAxis, trace.EndTrace.Position));
        var joint = Assert.Single(result.TransformedObjects.Joints);
        Assert.Equal((new ProductInstanceOrFamilyId(_fitting.Id), V(1, 1)), (joint.Id, joint.Offset));
        Assert.True(service.IsPreviousMoveOnSameData());
    }

    [Fact]
    public async Task A_duct_shrunk_past_its_other_end_an_unconnected_object_and_a_model_without_data_are_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var service = ServiceForViewWithGraph(project);

        var turnedRound = service.Move(Selection(_duct.Id), P(2, 0), V(-3, 0));
        var unconnected = service.Move(Selection(NewInstance()), P(2, 0), V(1, 1));
        var otherModel = new Factory<ViewId, IAssociativityRepoObjectService>().Create(project,
            new ViewId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())))).Move(Selection(_fitting.Id), P(2, 0), V(1, 1));

        Assert.Equal((MovementStatus.Invalid, TransformedObjects.Empty), (turnedRound.Status, turnedRound.TransformedObjects));
        Assert.Equal((MovementStatus.MovingUnconnectedObject, TransformedObjects.Empty), (unconnected.Status, unconnected.TransformedObjects));
        Assert.Equal((MovementStatus.DataMissing, TransformedObjects.Empty), (otherModel.Status, otherModel.TransformedObjects));
    }

    [Fact]
    public void A_fitting_moved_across_its_duct_moves_the_next_fitting_along_its_free_branch_which_shrinks()
    {
        var next = new Joint(NewInstance(), P(2, 0));
        var (first, run, branch) = (new Joint(NewInstance(), P(0, 0)), new Trace(NewInstance(), P(0, 0), P(2, 0)), new Trace(NewInstance(), P(2, 0), P(4, 2)));

        var result = AssociativeObjectsTransformer.Move(Graph((run, new[] { first, next }), (branch, new[] { next })), Selection(first.Id), P(0, 0), V(0, 1));

        Assert.Equal(MovementStatus.Success, result.Status);
        var traces = result.TransformedObjects.Traces.ToDictionary(trace => trace.Id);
        Assert.True(traces[run.Id].BeginAxis.Equals(P(0, 1), Tolerance) && traces[run.Id].EndAxis.Equals(P(3, 1), Tolerance));
        Assert.True(traces[branch.Id].BeginAxis.Equals(P(3, 1), Tolerance) && traces[branch.Id].EndAxis.Equals(P(4, 2), Tolerance));
        var joints = result.TransformedObjects.Joints.ToDictionary(joint => joint.Id);
        Assert.True(joints[new(first.Id)].Offset.Equals(V(0, 1), Tolerance) && joints[new(next.Id)].Offset.Equals(V(1, 1), Tolerance));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A product with a view added to the project, the project's product list and the product's traces graph (the duct's
    /// begin free, its end at the fitting) in their caches, and the service the container makes for the view.
    /// </summary>
    private IAssociativityRepoObjectService ServiceForViewWithGraph(IAsyncNestedLifetime project)
    {
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId viewId = default;
        Assert.True(repository.TryExecuteTransaction(access => { viewId = access.NewProduct().NewView<IProductSpaceDwgView>().Id; },
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        using var read = repository.ReadConnection();
        var productId = read.GetProducts().Single().Id.AsUntyped();

        ListedProductWithGraph(project, productId, Graph((_duct, new[] { _fitting })));

        return new Factory<ViewId, IAssociativityRepoObjectService>().Create(project, viewId);
    }

    /// <summary>
    /// The product listed in the project's product list by Eldeza.Bim.CacheControllers's project data controller; its traces graph entry,
    /// asked for as the service asks, once Eldeza.Bim.CacheControllers's traces graph controller has filled it, then given the graph (its nodes stand
    /// for the trace and joint nodes the controller does not make yet). Gives the product's entry in the list.
    /// </summary>
    internal static IDataCacheEntry<IProductData> ListedProductWithGraph(IAsyncNestedLifetime project, InstanceId productId, TracesGraph graph)
    {
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        IDataCacheEntry<IProductData>? listed = null;
        Assert.True(SpinWait.SpinUntil(() => (listed = client.GetProductsData().Products.FirstOrDefault(p => p.Id == productId)) is not null,
            TimeSpan.FromSeconds(20)));
        var graphs = new Factory<IConcurrentDataCacheInternal<TracesGraph>>().Create(project);
        var entry = graphs.GetOrAddDataCacheEntry(productId);
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out _), TimeSpan.FromSeconds(20)));
        graphs.PushData(productId, graph);
        return listed!;
    }

    /// <summary>
    /// The graph of the given traces, each connected to its joints at the joints' places.
    /// </summary>
    internal static TracesGraph Graph(params (Trace Trace, Joint[] Joints)[] edges)
    {
        var joints = edges.SelectMany(edge => edge.Joints).Distinct().ToArray();
        return new TracesGraph(
            edges.Select(edge => (ITracesGraphNode)edge.Trace).Concat(joints).ToConstantDictionary(node => node.LinkedObjects.Single(), node => node),
            edges.ToConstantDictionary(edge => (ITraceNode)edge.Trace,
                edge => (IReadOnlyList<ConnectedTracesGraphNode<IJointNode>>)edge.Joints.Select(joint => new ConnectedTracesGraphNode<IJointNode>(joint, joint.Position)).ToList()),
            joints.ToConstantDictionary(joint => (IJointNode)joint, joint => (IReadOnlyList<ConnectedTracesGraphNode<ITraceNode>>)edges.Where(edge => edge.Joints.Contains(joint))
                .Select(edge => new ConnectedTracesGraphNode<ITraceNode>(edge.Trace, joint.Position)).ToList()),
            ConstantDictionary<ProductInstanceId, ITraceNode>.Empty);
    }

    private static ConstantList<ProductInstanceOrFamilyId> Selection(ProductInstanceId id) => ConstantList.Create(new ProductInstanceOrFamilyId(id));

    private static ProductInstanceId NewInstance() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    internal static Position3D P(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));

    internal static SpaceVector V(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));

    private static ConnectionPointParameters Connection(Position3D position) =>
        new(new TransformationMatrix(position, new(1, 0, 0), new(0, 1, 0), new(0, 0, 1)), PipeProfileType.Ellipse,
            Length.CreateOrThrow(Meter.FromMeter(0.2)), Length.CreateOrThrow(Meter.FromMeter(0.2)), 0);

    internal sealed record Joint(ProductInstanceId Id, Position3D Position) : IJointNode
    {
        public IEnumerable<ProductInstanceId> LinkedObjects => new[] { Id };
        public int LinkedObjectCount => 1;
    }

    internal sealed record Trace(ProductInstanceId Id, Position3D BeginAxis, Position3D EndAxis) : ITraceNode
    {
        public ConnectionPointParameters BeginTrace => Connection(BeginAxis);
        public ConnectionPointParameters EndTrace => Connection(EndAxis);
        public IEnumerable<ProductInstanceId> LinkedObjects => new[] { Id };
        public int LinkedObjectCount => 1;
        public bool TryGetId(out ProductInstanceId id)
        {
            id = Id;
            return true;
        }
    }
}
