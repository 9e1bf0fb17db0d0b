using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AssociativityObjects
{
    /// <summary>
    /// Class providing node connected to node
    /// </summary>
    public sealed record ConnectedTracesGraphNode<T>(T Node, Position3D ConnectionPosition) where T : ITracesGraphNode;
}
