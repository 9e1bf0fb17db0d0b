/*
 * Splits a directed graph into strongly connected components using Tarjan's algorithm, written
 * with an explicit stack instead of recursion. Each vertex gets a visit index and a low link, and
 * a stored neighbour enumerator lets the walk descend into an unvisited neighbour and later
 * resume. When a vertex's neighbours are done, its low link is lowered from neighbours still on
 * the stack. If the low link still equals the index, that vertex and everything above it form one
 * component.
 */
using System;
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Extensions;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.Graph;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentTarjanStronglyConnectedComponentsFinder : IConcurrentStronglyConnectedComponentsFinder
{
    public List<StronglyConnectedComponent<T>> Find<T>(ReadOnlyOrientedGraph<T> graph) where T : IEquatable<T>
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(graph.IsValid);

        var finder = StatefulFinder<T>.Find(graph);

        return finder;
    }

    private ref struct StatefulFinder<T> where T : IEquatable<T>
    {
        private StatefulFinder(ReadOnlyOrientedGraph<T> graph)
        {
            // One entry per vertex; the presence of an entry is also the "already visited" test.
            _verticesTraverseData = new Dictionary<Vertex<T>, VertexTraverseData>(graph.Vertices.Count);

            _components = new List<StronglyConnectedComponent<T>>();
            _verticesSeen = 0;
            _verticesStack = new List<Vertex<T>>();

            // tarjan algorithm:

            // G = (V,E) is a directed graph and vertex v ∈ V
            // r := v.id
            // low_r := min(r, min{low_w: w is a child of r})

            foreach (var vertex in graph.Vertices)
            {
                if (!_verticesTraverseData.ContainsKey(vertex))
                {
                    StartNewTraverse(graph, vertex);
                }
            }
        }

        private void StartNewTraverse(ReadOnlyOrientedGraph<T> graph, Vertex<T> startVertex)
        {
            AddNewVertexToTraverse(graph, startVertex, parentHeightOnStack: -1);

            // The stack is empty whenever a traverse starts, so the start vertex sits at height 0.
            // Every vertex on the stack in this traverse has a larger index, so its low link stays
            // at its own index, and its component empties the stack.
            var currentHeight = 0;

            var isTraverseInitialized = currentHeight >= 0;

            while (isTraverseInitialized)
            {
                var currentVertex = _verticesStack[currentHeight];

                var currentVertexTraverseData = _verticesTraverseData[currentVertex];

                // False once every neighbour has been enumerated; by then each unvisited one was
                // pushed above this vertex and has finished.
                if (!currentVertexTraverseData.MoveToNextNeighbour())
                {
                    // Low links are gathered in a second pass, when every child's low link is
                    // final. Example with a→b, b→a, b→c: c finishes alone as {c}; b takes 0 from a
                    // and is no root; a stays 0 and pops {a, b}.
                    var neighbours = graph.GetNeighbours(currentVertex);

                    foreach (var neighbour in neighbours)
                    {
                        // if w has never been visited then
                        //      recurse on w
                        //      low_r = min(low_r, low_w)
                        // otherwise if w is in globalStack then
                        //      low_r = min(low_r, low_w)

                        UpdateCurrentLowLink(currentVertexTraverseData, neighbour);
                    }

                    if (currentVertexTraverseData.IsRootOfComponent)
                    {
                        CreateNewComponent(currentHeight);
                    }

                    // The parent's height stays valid, because components are removed only from a
                    // child's height upward.
                    currentHeight = currentVertexTraverseData.ParentHeightOnStack;

                    isTraverseInitialized = currentHeight >= 0;
                }
                else
                {
                    var next = currentVertexTraverseData.CurrentNeighbour();
                    if (!_verticesTraverseData.ContainsKey(next))
                    {
                        AddNewVertexToTraverse(graph, next, currentHeight);
                        currentHeight = _verticesStack.Count - 1;
                    }
                }
            }
        }

        /// <summary>
        /// The next visit index doubles as the initial low link.
        /// </summary>
        private void AddNewVertexToTraverse(ReadOnlyOrientedGraph<T> graph, Vertex<T> vertex, int parentHeightOnStack)
        {
            var neighbours = graph.GetNeighbours(vertex);

            var vertexTraverseData = new VertexTraverseData(_verticesSeen, parentHeightOnStack, neighbours.GetEnumerator());

            _verticesTraverseData.Add(vertex, vertexTraverseData);

            _verticesStack.Add(vertex);

            _verticesSeen++;
        }

        private void UpdateCurrentLowLink(VertexTraverseData currentVertexTraverseData, Vertex<T> traversedNeighbour)
        {
            var neighbourTraverseData = _verticesTraverseData[traversedNeighbour];

            if (!neighbourTraverseData.OnStack)
            {
                return;
            }

            currentVertexTraverseData.UpdateLowLink(neighbourTraverseData.LowLink);
        }

        /// <summary>
        /// Example: stack [a, b, c, d] with root c at height 2 gives {c, d} and leaves [a, b].
        /// </summary>
        private void CreateNewComponent(int rootHeightOnStack)
        {
            // from S pop all vertices, starting from v
            // for each of these:
            //      mark vertex so that it is not processed by the traverse anymore

            var numberOfVerticesInComponent = _verticesStack.Count - rootHeightOnStack;
            var verticesBuilder = ConstantSet.CreateBuilder<Vertex<T>>(numberOfVerticesInComponent);

            for (var height = rootHeightOnStack; height < _verticesStack.Count; height++)
            {
                var vertex = _verticesStack[height];

                verticesBuilder.Add(vertex);

                var vertexTraverseData = _verticesTraverseData[vertex];
                // Clearing OnStack keeps later low-link updates out of this finished component;
                // popping a vertex twice fails the precondition.
                vertexTraverseData.PopFromStack();
            }

            _verticesStack.RemoveRange(rootHeightOnStack, numberOfVerticesInComponent);

            var component = new StronglyConnectedComponent<T>(verticesBuilder.MoveToConstant());

            _components.Add(component);
        }

        public static List<StronglyConnectedComponent<T>> Find(ReadOnlyOrientedGraph<T> graph)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(graph.IsValid);

            if (graph.IsEmpty)
            {
                return new List<StronglyConnectedComponent<T>>();
            }

            var finder = new StatefulFinder<T>(graph);

            return finder._components;
        }

        private sealed class VertexTraverseData
        {
            public VertexTraverseData(int index, int parentHeightOnStack,
                ReadOnlySetEnumerator<Vertex<T>> neighboursEnumerator)
            {
                _index = index;
                LowLink = index;
                OnStack = true;

                _neighbour = neighboursEnumerator;
                ParentHeightOnStack = parentHeightOnStack;
            }

            public int LowLink { get; private set; }

            public bool OnStack { get; private set; }

            public int ParentHeightOnStack { get; }

            /// <summary>
            /// Equality means no vertex reachable from here and still on the stack was visited
            /// earlier, so this vertex roots a component.
            /// </summary>
            public bool IsRootOfComponent => _index == LowLink;

            public void UpdateLowLink(int alternativeLowLink)
            {
                LowLink = Math.Min(LowLink, alternativeLowLink);
            }

            public void PopFromStack()
            {
                Guard.ThrowIf.Precondition.Failed(OnStack, "Vertex is already poped from the stack");

                OnStack = false;
            }

            public bool MoveToNextNeighbour()
            {
                return _neighbour.MoveNext();
            }

            public Vertex<T> CurrentNeighbour()
            {
                return _neighbour.Current;
            }

            /// <summary>
            /// Not readonly: if the enumerator is a value type, MoveNext on a readonly field would
            /// advance a copy.
            /// </summary>
            private ReadOnlySetEnumerator<Vertex<T>> _neighbour;

            // we need to keep the index of the vertex to detect the root of the component
            private readonly int _index;
        }

        private readonly Dictionary<Vertex<T>, VertexTraverseData> _verticesTraverseData;
        private int _verticesSeen;
        private readonly List<Vertex<T>> _verticesStack;

        private readonly List<StronglyConnectedComponent<T>> _components;
    }
}
