using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.Graph;

/// <summary>
/// A subset of vertices such that for any two vertices u and v in the subgraph you can get from u to v and vice versa
/// </summary>
/// <param name="Vertices">The subset of vertices such that for any two vertices u and v in the subgraph you can get from u to v and vice versa</param>
internal readonly record struct StronglyConnectedComponent<T>(ConstantSet<Vertex<T>> Vertices) where T : IEquatable<T>;
