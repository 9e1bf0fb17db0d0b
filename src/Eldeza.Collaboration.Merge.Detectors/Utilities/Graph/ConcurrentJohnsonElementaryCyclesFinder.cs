/*
 * Finds the elementary directed cycles of a graph with an iterative form of Johnson's search,
 * working on an editable copy. Each round asks the injected components finder for strongly
 * connected components, drops the single-vertex ones, and picks one larger component. It then
 * searches from that component's first vertex for paths that return to it, and deletes that vertex
 * so no later round meets those cycles again. An explicit stack replaces recursion, alongside a
 * blocked flag per vertex and per-vertex sets of vertices to unblock later.
 */
using System;
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Extensions;
using Prisarix.StructLinq;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.Graph;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentJohnsonElementaryCyclesFinder : IConcurrentElementaryCyclesFinder
{
    public ConcurrentJohnsonElementaryCyclesFinder(
        IConcurrentStronglyConnectedComponentsFinder stronglyConnectedComponentsFinder)
    {
        Guard.ThrowIf.Argument.IsNull(stronglyConnectedComponentsFinder);

        _stronglyConnectedComponentsFinder = stronglyConnectedComponentsFinder;
    }

    public List<ElementaryCycleNotClosed<T>> Find<T>(ReadOnlyOrientedGraph<T> graph) where T : IEquatable<T>
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(graph.IsValid);

        var finder = StatefulFinder<T>.Find(graph, _stronglyConnectedComponentsFinder);

        return finder;
    }

    private readonly IConcurrentStronglyConnectedComponentsFinder _stronglyConnectedComponentsFinder;

    private readonly ref struct StatefulFinder<T> where T : IEquatable<T>
    {
        private StatefulFinder(ReadOnlyOrientedGraph<T> graph,
            IConcurrentStronglyConnectedComponentsFinder stronglyConnectedComponentsFinder)
        {
            _stronglyConnectedComponentsFinder = stronglyConnectedComponentsFinder;

            _remainedGraph = graph.CreateEditableCopy();

            _verticesToUnblockWithCurrent = new Dictionary<Vertex<T>, HashSet<Vertex<T>>>();

            _vertexBlocked = new Dictionary<Vertex<T>, bool>();
            _currentElementaryPath = new List<Vertex<T>>();
            _vertexToTraverseStack = new List<VertexTraverseData>();

            _cycles = new List<ElementaryCycleNotClosed<T>>();

            FindElementaryCycles();
        }

        /// <summary>
        /// Every round deletes at least the component root, so the vertex count strictly falls and
        /// the loop ends. It also stops as soon as no component has two or more vertices.
        /// </summary>
        private void FindElementaryCycles()
        {
            while (_remainedGraph.Order > 1)
            {
                var isComponentFound = TryFindStronglyConnectedComponentToTraverse(out var component,
                    out var lonelyVertices);

                if (!isComponentFound)
                {
                    break;
                }

                // A vertex alone in its component cannot share a cycle with another vertex, so it
                // is dropped without a search; an edge from a vertex to itself therefore yields no
                // cycle.
                _remainedGraph.Remove(lonelyVertices);

                foreach (var vertexInComponent in component.Vertices)
                {
                    // Flags and unblock sets persist between rounds, so they are reset for this
                    // component only; entries for other vertices are never read, because every
                    // neighbour used is filtered to this component.
                    _vertexBlocked[vertexInComponent] = false;
                    _verticesToUnblockWithCurrent[vertexInComponent] = new HashSet<Vertex<T>>();
                }

                var componentRoot = component.Vertices.First();

                FindCyclesInStronglyConnectedComponent(component, componentRoot);

                // After the root is deleted, the next round recomputes components without it, so
                // no cycle through it can be found again.
                _remainedGraph.Remove(componentRoot);
            }
        }

        /// <summary>
        /// Returns false when every component has one vertex. When several components are larger,
        /// the last one enumerated wins; the others remain in the graph and come back in later
        /// rounds.
        /// </summary>
        private bool TryFindStronglyConnectedComponentToTraverse(out StronglyConnectedComponent<T> componentToTraverse,
            out HashSet<Vertex<T>> lonelyVertices)
        {
            var components = _stronglyConnectedComponentsFinder.Find<T>(_remainedGraph);

            lonelyVertices = new HashSet<Vertex<T>>();
            componentToTraverse = new StronglyConnectedComponent<T>(ConstantSet<Vertex<T>>.Empty);

            foreach (var component in components)
            {
                if (component.Vertices.Count == 1)
                {
                    lonelyVertices.Add(component.Vertices.First());
                }
                else
                {
                    componentToTraverse = component;
                }
            }

            var isComponentFound = !componentToTraverse.Vertices.IsEmpty;

            return isComponentFound;
        }

        /// <summary>
        /// Example with edges A→B, B→A, B→C, C→A and root A: A pushes B, B sees A and records [A,
        /// B] and then pushes C, and C records [A, B, C]. C, B and A then finish in turn, each
        /// unblocking itself and marking its parent.
        /// </summary>
        private void FindCyclesInStronglyConnectedComponent(
            StronglyConnectedComponent<T> component,
            Vertex<T> componentRoot)
        {
            AddToTraverseStack(componentRoot, parentIndexOnTraverseStack: -1);

            while (_vertexToTraverseStack.Count != 0)
            {
                ProcessTopVertexOnTraverseStack(component, componentRoot);
            }
        }

        private void AddToTraverseStack(Vertex<T> vertex, int parentIndexOnTraverseStack)
        {
            var vertexTraverseData = new VertexTraverseData(vertex, parentIndexOnTraverseStack);

            _vertexToTraverseStack.Add(vertexTraverseData);
        }

        /// <summary>
        /// Each entry is handled twice: first to visit the vertex and push its unblocked
        /// neighbours, then, after everything pushed above it has been popped, to finish it. This
        /// stands in for the call and return of recursion.
        /// </summary>
        private void ProcessTopVertexOnTraverseStack(StronglyConnectedComponent<T> component, Vertex<T> componentRoot)
        {
            var topVertexData = _vertexToTraverseStack.Peek();

            if (topVertexData.NeighboursProcessed)
            {
                ProcessTopVertexWithProcessedNeighbours(component, topVertexData);

                return;
            }

            ProcessNeighboursOfTopVertex(component, componentRoot, topVertexData);
        }

        /// <summary>
        /// If a cycle went through the vertex, it is unblocked and its parent is marked. Otherwise
        /// it stays blocked and is added to the unblock set of each component successor, so it is
        /// freed only when one of them is.
        /// </summary>
        private void ProcessTopVertexWithProcessedNeighbours(
            StronglyConnectedComponent<T> component,
            VertexTraverseData topVertexData)
        {
            var vertex = topVertexData.Vertex;

            if (topVertexData.CycleFound)
            {
                Unblock(vertex);

                var parentIndexOnTraverseStack = topVertexData.ParentIndexOnTraverseStack;
                if (parentIndexOnTraverseStack >= 0)
                {
                    // VertexTraverseData is a class, so the indexer yields the stored entry and
                    // this marks it in place; the parent is still at that index because entries
                    // leave only from the top.
                    _vertexToTraverseStack[parentIndexOnTraverseStack].SetCycleFound();
                }

                // The path's last vertex is this one, since it joined the path when visited and
                // everything visited above it has already been popped.
                RemoveProcessedTopVertexFromStacks();

                return;
            }

            // for every successor w of vertex such that w is in C do
            //      if not(vertex is member of B(w)) then
            //          put  vertex into B(w)

            var neighbours = _remainedGraph.GetNeighbours(vertex);

            var neighboursInComponent = neighbours.Where(neighbour => component.Vertices.Contains(neighbour));

            foreach (var neighbour in neighboursInComponent)
            {
                _verticesToUnblockWithCurrent[neighbour].Add(vertex);
            }

            RemoveProcessedTopVertexFromStacks();
        }

        /// <summary>
        /// Unblocks a vertex, then every blocked vertex waiting on it, transitively, emptying each
        /// waiting set. A vertex pushed twice does no harm, because by its second pop it is already
        /// unblocked and its set is empty.
        /// </summary>
        private void Unblock(Vertex<T> vertex)
        {
            var unblockStack = new Stack<Vertex<T>>();

            unblockStack.Push(vertex);

            while (unblockStack.TryPop(out var unblockingVertex))
            {
                _vertexBlocked[unblockingVertex] = false;

                var verticesToUnblock = _verticesToUnblockWithCurrent[unblockingVertex];

                foreach (var vertexToUnblock in verticesToUnblock)
                {
                    if (_vertexBlocked[vertexToUnblock])
                    {
                        unblockStack.Push(vertexToUnblock);
                    }
                }

                verticesToUnblock.Clear();
            }
        }

        /// <summary>
        /// The blocked test is made when a neighbour is pushed, not when it reaches the top, so a
        /// pushed neighbour is visited even if a sibling's search blocks it in the meantime.
        /// </summary>
        private void ProcessNeighboursOfTopVertex(StronglyConnectedComponent<T> component, Vertex<T> componentRoot,
            VertexTraverseData topVertexData)
        {
            var vertex = topVertexData.Vertex;

            // put vertex into the current elementary path;
            AddToPath(vertex);

            // for every neighbour of the top vertex:
            //      if the neighbour is equal to the root of the component => a new cycle is found
            //      else if the neighbour is not blocked than we need to run the further circuit discovery

            var neighbours = _remainedGraph.GetNeighbours(vertex);

            // A successor outside the component cannot lead back to the root, or it would belong
            // to the component.
            var neighboursInComponent = neighbours.Where(neighbour => component.Vertices.Contains(neighbour));

            var topIndexOnTraverseStack = _vertexToTraverseStack.Count - 1;

            foreach (var neighbour in neighboursInComponent)
            {
                if (neighbour.Equals(componentRoot))
                {
                    // get all vertices of the path
                    // create a nice looking elementary cycle and add it to the cycles set

                    CreateNewCycle();

                    // topVertexData is the same object as the stack entry, so the finishing step
                    // sees this mark, unblocks the vertex and passes the mark to its parent.
                    topVertexData.SetCycleFound();
                }
                else if (!_vertexBlocked[neighbour])
                {
                    // The parent index is taken before any push, when the top of the stack is
                    // still this vertex.
                    var parentIndexOnTraverseStack = topIndexOnTraverseStack;

                    AddToTraverseStack(neighbour, parentIndexOnTraverseStack);
                }
            }

            topVertexData.SetNeighboursProcessed();
        }

        private void AddToPath(Vertex<T> vertex)
        {
            _currentElementaryPath.Add(vertex);
            _vertexBlocked[vertex] = true;
        }

        /// <summary>
        /// The path starts at the root and ends at a vertex with an edge back to it; the root is
        /// not repeated at the end.
        /// </summary>
        private void CreateNewCycle()
        {
            var verticesOfCycle = _currentElementaryPath.ToConstantList();

            var cycle = new ElementaryCycleNotClosed<T>(verticesOfCycle);

            _cycles.Add(cycle);
        }

        private void RemoveProcessedTopVertexFromStacks()
        {
            _currentElementaryPath.RemoveAt(_currentElementaryPath.Count - 1);
            _vertexToTraverseStack.RemoveAt(_vertexToTraverseStack.Count - 1);
        }

        public static List<ElementaryCycleNotClosed<T>> Find(ReadOnlyOrientedGraph<T> graph,
            IConcurrentStronglyConnectedComponentsFinder stronglyConnectedComponentsFinder)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(graph.IsValid);
            Guard.ThrowIf.Argument.IsNull(stronglyConnectedComponentsFinder);

            if (graph.Order <= 1)
            {
                return new List<ElementaryCycleNotClosed<T>>();
            }

            var finder = new StatefulFinder<T>(graph, stronglyConnectedComponentsFinder);

            return finder._cycles;
        }

        private sealed class VertexTraverseData
        {
            public VertexTraverseData(Vertex<T> vertex, int parentIndexOnTraverseStack)
            {
                Guard.ThrowIf.Argument.IsNull(vertex);

                Vertex = vertex;
                ParentIndexOnTraverseStack = parentIndexOnTraverseStack;

                NeighboursProcessed = false;
                CycleFound = false;
            }

            public Vertex<T> Vertex { get; }

            public int ParentIndexOnTraverseStack { get; }

            public bool NeighboursProcessed { get; private set; }

            public bool CycleFound { get; private set; }

            public void SetNeighboursProcessed()
            {
                NeighboursProcessed = true;
            }

            public void SetCycleFound()
            {
                CycleFound = true;
            }
        }

        private readonly OrientedGraph<T> _remainedGraph;

        private readonly Dictionary<Vertex<T>, HashSet<Vertex<T>>> _verticesToUnblockWithCurrent;

        private readonly Dictionary<Vertex<T>, bool> _vertexBlocked;
        /// <summary>
        /// Its length equals the number of visited entries still on the traverse stack.
        /// </summary>
        private readonly List<Vertex<T>> _currentElementaryPath;
        private readonly List<VertexTraverseData> _vertexToTraverseStack;

        private readonly List<ElementaryCycleNotClosed<T>> _cycles;

        private readonly IConcurrentStronglyConnectedComponentsFinder _stronglyConnectedComponentsFinder;
    }
}
