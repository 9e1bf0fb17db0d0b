namespace Eldeza.AssociativityObjects
{
    /// <summary>
    /// Node of the traces graph where traces are joined
    /// </summary>
    public interface IJointNode : ITracesGraphNode
    {
    }
}
