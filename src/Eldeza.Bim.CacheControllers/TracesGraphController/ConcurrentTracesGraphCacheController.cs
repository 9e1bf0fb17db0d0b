/*
 * Builds a graph of linear traces (instances with a straight axis), the joints they meet at, and
 * trace parts split off at surface incut points, for one product. Connections are first sorted by
 * position into a k-d tree, with joint nodes for non-trace objects. Traces are then added and
 * linked through that tree. Incut points then split traces into part nodes. Finally, candidate
 * joints are merged with neighbouring non-stretchable traces. One TracesGraphBuilder, the k-d tree
 * and a set of aggregation candidates are shared across these steps, so they must run in this
 * order. Any failure is logged and yields an empty graph.
 */
using Eldeza.AssociativityObjects;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Bim.Descriptions;
using Eldeza.Functional;
using Eldeza.Geometry;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Geometry.KdTree;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.Bim.CacheControllers.TracesGraphController;

[ProductDataCacheController]
internal sealed class ConcurrentTracesGraphCacheController : IConcurrentProductCacheController<ProductWithTracesAndConnections, TracesGraph>
{
	/// <summary>
	/// Used only by TraceNode.TryCreate to resolve the two end connections of each trace.
	/// </summary>
	private readonly IConcurrentConnectionPointInstanceProviderByDescriptionData _connectionPointsProvider;

	/// <summary>
	/// Receives every exception thrown while building a graph, so CreateData never fails because of
	/// bad product data.
	/// </summary>
	private readonly IConcurrentExceptionLogger _exceptionLogger;

	public ConcurrentTracesGraphCacheController(IConcurrentConnectionPointInstanceProviderByDescriptionData connectionPointsProvider,
										  IConcurrentExceptionLogger exceptionLogger)
	{
		// Both dependencies are checked up front because they are only used later, inside the
		// graph-building delegate.
		Guard.ThrowIf.Argument.IsNull<IConcurrentConnectionPointInstanceProviderByDescriptionData>(connectionPointsProvider, "connectionPointsProvider");
		Guard.ThrowIf.Argument.IsNull<IConcurrentExceptionLogger>(exceptionLogger, "exceptionLogger");
		this._connectionPointsProvider = connectionPointsProvider;
		this._exceptionLogger = exceptionLogger;
	}

	public TracesGraph CreateData(ProductWithTracesAndConnections productWithTracesAndConnections)
	{
		// The build runs through the delegate given to CreateDeferred rather than directly in this
		// call.
		return Eldeza.AssociativityObjects.TracesGraph.CreateDeferred(delegate
		{
			return this.CreateGraphOrEmpty(productWithTracesAndConnections);
		});
	}

	private TracesGraph CreateGraphOrEmpty(ProductWithTracesAndConnections productWithTracesAndConnections)
	{
		// Any exception, from any step of the build, is caught here, so a faulty product gives an
		// empty graph instead of an error.
		try
		{
			return this.CreateGraph(productWithTracesAndConnections);
		}
		catch (Exception exception)
		{
			this._exceptionLogger.Post(exception);
			return Eldeza.AssociativityObjects.TracesGraph.Empty;
		}
	}

	private TracesGraph CreateGraph(ProductWithTracesAndConnections productWithTracesAndConnections)
	{
		// Traces are keyed by instance id so connections can later be routed to their own trace by
		// top instance id.
		ConstantDictionary<ProductInstanceId, TraceWithConnections> constantDictionary = productWithTracesAndConnections.Axes.ToConstantDictionary((IInstanceDescriptionWithAxis item) => item.Id, (IInstanceDescriptionWithAxis item) => new TraceWithConnections(item));
		TracesGraphBuilder tracesGraphBuilder = new TracesGraphBuilder();
		// Joint nodes for non-trace connections are created first because ConnectTraceToOtherNodes
		// fetches them with GetNode when a trace end aligns with one.
		KdTree<List<IGlobalInstanceWithConnectionDescription>> kdTree = ConcurrentTracesGraphCacheController.AggregateConnectionsAndAddJointNodes(tracesGraphBuilder, productWithTracesAndConnections.Connections, constantDictionary);
		HashSet<IJointNode> hashSet = new HashSet<IJointNode>();
		// Incut points come after the traces, because splitting needs the trace nodes and the
		// connectors at their ends. Aggregation runs last, over the candidates gathered by both
		// steps.
		this.AddTracesAsNodes(tracesGraphBuilder, constantDictionary, kdTree, hashSet);
		ConcurrentTracesGraphCacheController.AddSurfaceIncutPointsAsNodes(tracesGraphBuilder, productWithTracesAndConnections.SurfaceIncutPoints, kdTree, hashSet);
		ConcurrentTracesGraphCacheController.TryAggregateNonStretchableTracesToJointNodes(tracesGraphBuilder, hashSet);
		return tracesGraphBuilder.MoveToTracesGraph();
	}

	private static void AddSurfaceIncutPointsAsNodes(TracesGraphBuilder builder, ProductInstanceId traceId, IEnumerable<IInstanceWithSurfaceIncutPoints> incutPointsOfTrace, KdTree<List<IGlobalInstanceWithConnectionDescription>> connectionByPosition, HashSet<IJointNode> candidatesToAggregation)
	{
		ITraceNode traceNode;
		// The grouped id may belong to a non-trace object or to a trace that TraceNode.TryCreate
		// rejected. Such points are ignored.
		if (!builder.TryGetNode<ITraceNode>(traceId, out traceNode))
		{
			return;
		}
		IEnumerable<ValueTuple<Position3D, IncutPoint>> source = ConcurrentTracesGraphCacheController.ProjectIncutPointsOnTrace(incutPointsOfTrace, traceNode);
		ConcurrentTracesGraphCacheController.SplitTraceByIncutPointsAndAddAsTracePartNodes(builder, traceNode, source, connectionByPosition, candidatesToAggregation);
	}

	private static IJointNode TryGetOrCreateConnectorForIncutPoint(TracesGraphBuilder builder, IncutPoint incutPoint, KdTree<List<IGlobalInstanceWithConnectionDescription>> connectionByPosition, HashSet<IJointNode> candidatesToAggregation)
	{
		KdTreeNode<List<IGlobalInstanceWithConnectionDescription>> kdTreeNode;
		// Unlike the other lookups here, no Meter.Epsilon limit is passed, so the nearest
		// connection at any distance is taken. Null comes back only when the lookup finds nothing.
		if (!connectionByPosition.TryGetNearestNeighbour(incutPoint.Position, out kdTreeNode))
		{
			return null;
		}
		// Every list in the tree is created with one connection and only grows, so index 0 always
		// exists. Its top id names the node that owns that position.
		ProductInstanceId productInstanceId = kdTreeNode.Value[0].Id.GetTopInstanceId();
		ITracesGraphNode node = builder.GetNode<ITracesGraphNode>(productInstanceId);
		switch (node)
		{
		case IJointNode result:
			return result;
		case ITraceNode traceNode:
		{
			IJointNode jointNode;
			// A connector already attached to the trace at the incut position is reused. Otherwise
			// a new one is created and linked there.
			if (!builder.TryGetNeighborByPosition(traceNode, incutPoint.Position, out jointNode))
			{
				jointNode = JointNode.CreateTraceConnectorNode();
				builder.AddEdge(traceNode, jointNode, incutPoint.Position);
			}
			// Once a trace is closed by neighbours, its connector becomes a candidate for merging
			// with non-stretchable traces.
			if (builder.IsTraceClosedByNeighbors(traceNode))
			{
				candidatesToAggregation.Add(jointNode);
			}
			return jointNode;
		}
		default:
			// Reached when the node under that id is neither a joint nor a trace.
			throw new ArgumentOutOfRangeException("incutNode");
		}
	}

	private static TracePartNode CreateTracePartNodeAndAddToGraph(TracesGraphBuilder builder, ITraceNode traceNode, in Position3D tracePartBegin, in Position3D tracePartEnd, IJointNode neighbor, in Position3D connectionWithNeighbor)
	{
		// The part inherits the trace's begin and end transformations, with only their
		// translations moved to the part's limits, so orientation is kept.
		var (beginTrace, endTrace) = (traceNode.BeginTrace, traceNode.EndTrace);
		beginTrace = beginTrace.ChangeTranslation(in tracePartBegin);
		endTrace = endTrace.ChangeTranslation(in tracePartEnd);
		TracePartNode tracePartNode = new TracePartNode(beginTrace, endTrace);
		builder.AddEdge(tracePartNode, neighbor, connectionWithNeighbor);
		return tracePartNode;
	}

	private static void ConnectTraceWithTracePart(TracesGraphBuilder builder, ITraceNode traceNode, TracePartNode tracePartNode, ref IJointNode connector, in Position3D connectionPosition)
	{
		// The connector is passed by ref, so one created for the first incut point is reused for
		// all later points on the same trace end.
		if (connector == null)
		{
			connector = JointNode.CreateTraceConnectorNode();
			builder.AddEdge(traceNode, connector, connectionPosition);
		}
		builder.AddEdge(tracePartNode, connector, connectionPosition);
	}

	private static void SplitTraceByIncutPointsAndAddAsTracePartNodes(TracesGraphBuilder builder, ITraceNode traceNode, IEnumerable<ValueTuple<Position3D, IncutPoint>> projectedIncutPointsOfTrace, KdTree<List<IGlobalInstanceWithConnectionDescription>> connectionByPosition, HashSet<IJointNode> candidatesToAggregation)
	{
		// The connectors already at the trace's ends are looked up once. Null means that end has
		// none yet.
		var (beginConnector, endConnector) = ConcurrentTracesGraphCacheController.GetNeighborNodesOfTrace(traceNode, builder);
		foreach (var (projectedPosition, incutPoint) in projectedIncutPointsOfTrace)
		{
			IJointNode neighbor = ConcurrentTracesGraphCacheController.TryGetOrCreateConnectorForIncutPoint(builder, incutPoint, connectionByPosition, candidatesToAggregation);
			if (neighbor != null)
			{
				// Example: a trace from A to B with an incut projected to P gives parts A→P and
				// P→B. Both are linked to the incut connector at P, and each is linked to the
				// trace through the connector at A or B. A second incut Q adds A→Q and Q→B,
				// reusing the same end connectors.
				TracePartNode beginPart = ConcurrentTracesGraphCacheController.CreateTracePartNodeAndAddToGraph(builder, traceNode, traceNode.BeginTrace.Position, projectedPosition, neighbor, projectedPosition);
				ConcurrentTracesGraphCacheController.ConnectTraceWithTracePart(builder, traceNode, beginPart, ref beginConnector, traceNode.BeginTrace.Position);
				TracePartNode endPart = ConcurrentTracesGraphCacheController.CreateTracePartNodeAndAddToGraph(builder, traceNode, projectedPosition, traceNode.EndTrace.Position, neighbor, projectedPosition);
				ConcurrentTracesGraphCacheController.ConnectTraceWithTracePart(builder, traceNode, endPart, ref endConnector, traceNode.EndTrace.Position);
			}
		}
	}

	private static void AddSurfaceIncutPointsAsNodes(TracesGraphBuilder builder, IReadOnlyCollection<IInstanceWithSurfaceIncutPoints> instancesWithSurfaceIncutPoints, KdTree<List<IGlobalInstanceWithConnectionDescription>> connectionByPosition, HashSet<IJointNode> candidatesToAggregation)
	{
		// Grouping by top instance id lets all incut points of one trace split it together and
		// share its end connectors.
		foreach (IGrouping<ProductInstanceId, IInstanceWithSurfaceIncutPoints> item in instancesWithSurfaceIncutPoints.GroupBy((IInstanceWithSurfaceIncutPoints i) => i.Id.GetTopInstanceId()))
		{
			ConcurrentTracesGraphCacheController.AddSurfaceIncutPointsAsNodes(builder, item.Key, item, connectionByPosition, candidatesToAggregation);
		}
	}

	private static ValueTuple<IJointNode, IJointNode> GetNeighborNodesOfTrace(ITraceNode traceNode, TracesGraphBuilder builder)
	{
		ReadOnlyList<ConnectedTracesGraphNode<IJointNode>> neighborsWithConnection = builder.GetNeighborsWithConnection(traceNode);
		IJointNode jointNode = null;
		IJointNode jointNode2 = null;
		foreach (ConnectedTracesGraphNode<IJointNode> connectedTracesGraphNode in neighborsWithConnection)
		{
			// A neighbour is counted for at most one end, and the first match wins. The else-if
			// stops one connector from filling both ends of a zero-length trace.
			if (jointNode == null && connectedTracesGraphNode.ConnectionPosition.Equals(traceNode.BeginTrace.Position, Meter.Epsilon))
			{
				jointNode = connectedTracesGraphNode.Node;
			}
			else if (jointNode2 == null && connectedTracesGraphNode.ConnectionPosition.Equals(traceNode.EndTrace.Position, Meter.Epsilon))
			{
				jointNode2 = connectedTracesGraphNode.Node;
			}
		}
		return new ValueTuple<IJointNode, IJointNode>(jointNode, jointNode2);
	}

	private static IEnumerable<ValueTuple<Position3D, IncutPoint>> ProjectIncutPointsOnTrace(IEnumerable<IInstanceWithSurfaceIncutPoints> incutPointsOfTrace, ITraceNode traceNode)
	{
		foreach (IInstanceWithSurfaceIncutPoints data in incutPointsOfTrace)
		{
			foreach (IncutPoint incutPoint in data.IncutPoints.Points)
			{
				// Each incut position is moved to its nearest point on the line through the
				// trace's begin and end, so the parts stay on the trace axis.
				yield return new ValueTuple<Position3D, IncutPoint>(incutPoint.Position.NearestPointAtLine(traceNode.BeginTrace.Position, traceNode.EndTrace.Position), incutPoint);
			}
		}
	}

	private void AddTracesAsNodes(TracesGraphBuilder builder, ConstantDictionary<ProductInstanceId, TraceWithConnections> traceById, KdTree<List<IGlobalInstanceWithConnectionDescription>> connectionByPosition, HashSet<IJointNode> candidatesForAggregation)
	{
		foreach (KeyValuePair<ProductInstanceId, TraceWithConnections> keyValuePair in traceById)
		{
			var (productInstanceId, traceWithConnections) = keyValuePair;
			IGlobalInstanceWithConnectionDescription firstConnection;
			IGlobalInstanceWithConnectionDescription secondConnection;
			TraceNode traceNode;
			// Traces whose end connections cannot be resolved are skipped. They get no node, and
			// their incut points are ignored later.
			if (TraceNode.TryCreate(this._connectionPointsProvider, traceWithConnections, out firstConnection, out secondConnection, out traceNode))
			{
				builder.AddNode<TraceNode>(productInstanceId, traceNode);
				JointNode first = ConcurrentTracesGraphCacheController.ConnectTraceToOtherNodes(builder, firstConnection, traceNode, connectionByPosition, traceById);
				JointNode second = ConcurrentTracesGraphCacheController.ConnectTraceToOtherNodes(builder, secondConnection, traceNode, connectionByPosition, traceById);
				// Only a trace that ends at a non-trace joint on both sides makes its first joint
				// a candidate. A free end, or an end that meets another trace, returns null.
				if (first != null && second != null)
				{
					candidatesForAggregation.Add(first);
				}
			}
		}
	}

	private static void TryAggregateNonStretchableTracesToJointNodes(TracesGraphBuilder builder, ReadOnlySet<IJointNode> candidatesForAggregation)
	{
		using (TracesGraphNodesAggregatorPool.TracesGraphNodesAggregatorScope aggregator = TracesGraphNodesAggregatorPool.Get())
		{
			foreach (IJointNode jointNode in candidatesForAggregation)
			{
				// A candidate may already have been merged away by an earlier CombineNodes in this
				// loop, so it is checked first.
				if (builder.ContainsNode(jointNode))
				{
					NonStretchableTracesGraphNodes traces = aggregator.AggregateNonStretchableNeighboringNodes(builder, jointNode);
					// Nothing to merge: the joint has no non-stretchable neighbouring traces.
					if (traces.Traces.IsEmpty)
					{
						continue;
					}
					builder.CombineNodes(traces);
				}
			}
		}
	}

	private static JointNode ConnectTraceToOtherNodes(TracesGraphBuilder builder, IGlobalInstanceWithConnectionDescription traceConnection, TraceNode traceNode, KdTree<List<IGlobalInstanceWithConnectionDescription>> connectionByPosition, ConstantDictionary<ProductInstanceId, TraceWithConnections> traceById)
	{
		Position3D translation = traceConnection.GlobalTransformationMatrix.Transformation.Translation;
		KdTreeNode<List<IGlobalInstanceWithConnectionDescription>> kdTreeNode;
		// Connections within Meter.Epsilon of each other share one tree entry.
		if (!connectionByPosition.TryGetNearestNeighbour(in translation, Meter.Epsilon, out kdTreeNode))
		{
			connectionByPosition.Add(in translation, new List<IGlobalInstanceWithConnectionDescription>(1)
			{
				traceConnection
			});
			// A trace end with nothing nearby stays free. It is still recorded, so a trace added
			// later that ends at the same spot can find it.
			return null;
		}
		JointNode jointNode = null;
		IGlobalInstanceWithConnectionDescription globalInstanceWithConnectionDescription;
		if (ConcurrentTracesGraphCacheController.TryFindAlignedConnection(kdTreeNode.Value, traceConnection, out globalInstanceWithConnectionDescription))
		{
			ProductInstanceId topInstanceId = globalInstanceWithConnectionDescription.Id.GetTopInstanceId();
			// The aligned connection can only belong to a trace that was already added, because
			// trace connections enter the tree only in this method, after their node is added.
			if (traceById.ContainsKey(topInstanceId))
			{
				// Two traces that meet directly get a fresh connector between them. jointNode
				// stays null, so this end does not count towards aggregation.
				ConcurrentTracesGraphCacheController.AddIntermediateConnectorBetweenTwoTraces(builder, traceNode, topInstanceId, translation);
			}
			else
			{
				jointNode = builder.GetNode<JointNode>(topInstanceId);
				builder.AddEdge(traceNode, jointNode, translation);
			}
		}
		// The connection is stored even when nothing aligned with it, so later traces can match
		// against it.
		kdTreeNode.Value.Add(traceConnection);
		return jointNode;
	}

	private static void AddIntermediateConnectorBetweenTwoTraces(TracesGraphBuilder builder, TraceNode traceNode, ProductInstanceId neighborTraceId, Position3D connectionPointBetweenTwoTraces)
	{
		JointNode jointNode = JointNode.CreateTraceConnectorNode();
		builder.AddEdge(traceNode, jointNode, connectionPointBetweenTwoTraces);
		builder.AddEdge(builder.GetNode<ITraceNode>(neighborTraceId), jointNode, connectionPointBetweenTwoTraces);
	}

	private static KdTree<List<IGlobalInstanceWithConnectionDescription>> AggregateConnectionsAndAddJointNodes(TracesGraphBuilder builder, IReadOnlyCollection<IGlobalInstanceWithConnectionDescription> connections, ConstantDictionary<ProductInstanceId, TraceWithConnections> traceById)
	{
		// Each tree entry holds the connections found within Meter.Epsilon of one position.
		KdTree<List<IGlobalInstanceWithConnectionDescription>> kdTree = new KdTree<List<IGlobalInstanceWithConnectionDescription>>(AddDuplicateBehavior.Update);
		foreach (IGlobalInstanceWithConnectionDescription connection in connections)
		{
			ProductInstanceId topInstanceId = connection.Id.GetTopInstanceId();
			TraceWithConnections traceWithConnections;
			if (traceById.TryGetValue(topInstanceId, out traceWithConnections))
			{
				// Connections belonging to a trace are kept on that trace and stay out of the
				// tree. Their trace nodes are linked later by AddTracesAsNodes.
				traceWithConnections.AddInnerConnection(connection);
			}
			else
			{
				Position3D translation = connection.GlobalTransformationMatrix.Transformation.Translation;
				KdTreeNode<List<IGlobalInstanceWithConnectionDescription>> kdTreeNode;
				IGlobalInstanceWithConnectionDescription target;
				if (!kdTree.TryGetNearestNeighbour(in translation, Meter.Epsilon, out kdTreeNode))
				{
					kdTree.Add(in translation, new List<IGlobalInstanceWithConnectionDescription>(2)
					{
						connection
					});
					// TryAddNode tolerates an object that already has a joint node from another of
					// its connections.
					builder.TryAddNode<JointNode>(topInstanceId, (ProductInstanceId id) => new JointNode(id));
				}
				else if (!ConcurrentTracesGraphCacheController.TryFindAlignedConnection(kdTreeNode.Value, connection, out target))
				{
					kdTreeNode.Value.Add(connection);
					// Nearby but not connectable means the object gets its own joint, even though
					// it shares the tree entry.
					builder.TryAddNode<JointNode>(topInstanceId, (ProductInstanceId id) => new JointNode(id));
				}
				else
				{
					kdTreeNode.Value.Add(connection);
					ProductInstanceId topInstanceId2 = target.Id.GetTopInstanceId();
					// Two connections of the same object meeting need no merge.
					if (topInstanceId2 != topInstanceId)
					{
						JointNode node = builder.GetNode<JointNode>(topInstanceId2);
						JointNode node2;
						if (builder.TryGetNode<JointNode>(topInstanceId, out node2))
						{
							// Both objects already have joints, so the two joints are combined
							// into one.
							builder.CombineTwoJointsWithoutTraces(node, node2);
						}
						else
						{
							// The object has no joint yet, so the existing joint is registered
							// under its id as well. AddObject records the object on that joint, so
							// both ids resolve to one node.
							builder.AddNode<JointNode>(topInstanceId, node);
							node.AddObject(topInstanceId);
						}
					}
				}
			}
		}
		return kdTree;
	}

	private static bool TryFindAlignedConnection(ReadOnlyList<IGlobalInstanceWithConnectionDescription> connections, IGlobalInstanceWithConnectionDescription target, [MaybeNullWhen(false)] out IGlobalInstanceWithConnectionDescription result)
	{
		result = null;
		using (ReadOnlyListEnumerator<IGlobalInstanceWithConnectionDescription> enumerator = connections.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				IGlobalInstanceWithConnectionDescription globalInstanceWithConnectionDescription = enumerator.Current;
				// Orientations are rebuilt from the global transformations on each pass. The first
				// connection that CanConnect accepts is returned, so list order decides between
				// several matches.
				UnitQuaternion orientation = UnitQuaternion.Create(globalInstanceWithConnectionDescription.GlobalTransformationMatrix.Transformation);
				UnitQuaternion targetOrientation = UnitQuaternion.Create(target.GlobalTransformationMatrix.Transformation);
				if (ConnectionPointsHelper.CanConnect(globalInstanceWithConnectionDescription.ConnectionPoint, ref orientation, target.ConnectionPoint, ref targetOrientation))
				{
					result = globalInstanceWithConnectionDescription;
					return true;
				}
			}
		}
		return false;
	}

	public IProductDescriptionRouter<ProductWithTracesAndConnections> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull<IRepositoryDescriptionRouterWithNoneData>(router, "router");
		// Selects top instances whose axis is linear as traces, and all connection instances and
		// incut-point instances. The selections arrive nested in reverse order, so Item1 holds the
		// incut points, Item2.Item1 the connections and Item2.Item2.Item1 the axes. They are
		// passed to the constructor as axes, incut points and connections.
		return router.ForProducts<IAnyProductDescription>().With<IInstanceDescriptionWithAxis>((IProductContentSelector selector) => selector.SelectTopInstances<IInstanceDescriptionWithAxis>().WhereLightweight((IInstanceDescriptionWithAxis data) => data.Axis.IsLinear())).With<IGlobalInstanceWithConnectionDescription>((IProductContentSelector selector) => selector.SelectInstances<IGlobalInstanceWithConnectionDescription>()).With<IInstanceWithSurfaceIncutPoints>((IProductContentSelector selector) => selector.SelectInstances<IInstanceWithSurfaceIncutPoints>()).SelectLightweight(((IReadOnlyCollection<IInstanceWithSurfaceIncutPoints>, (IReadOnlyCollection<IGlobalInstanceWithConnectionDescription>, (IReadOnlyCollection<IInstanceDescriptionWithAxis>, (None, IAnyProductDescription)))) data) => new ProductWithTracesAndConnections(data.Item2.Item2.Item1, data.Item1, data.Item2.Item1));
	}
}
