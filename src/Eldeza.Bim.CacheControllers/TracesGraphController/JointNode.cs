/*
 * Holds a growing list of product instance ids linked at one joint. A node starts either with a
 * single id or, when made by the connector factory, with an empty list, and then takes in more ids
 * from sequences or from other nodes.
 */
using Eldeza.AssociativityObjects;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Bim.CacheControllers.TracesGraphController;

internal sealed class JointNode : IJointNode
{
    private readonly List<ProductInstanceId> _linkedObjects;

    private JointNode()
    {
        _linkedObjects = new List<ProductInstanceId>();
    }
    internal JointNode(ProductInstanceId id)
    {
        // Capacity one matches the single id it starts with.
        _linkedObjects = new List<ProductInstanceId>(1) { id };
    }


    internal static JointNode CreateTraceConnectorNode() => new JointNode();

    /// <summary>
    /// Duplicates are not checked, so an id added twice is counted twice.
    /// </summary>
    internal void AddObject(ProductInstanceId id) => _linkedObjects.Add(id);
    internal void AddObjects(IEnumerable<ProductInstanceId> ids)
    {
        Guard.ThrowIf.Argument.IsNull(ids, nameof(ids));
        _linkedObjects.AddRange(ids);
    }

    internal void AddObjects(IJointNode node)
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        // The argument must really be a JointNode; any other IJointNode implementation makes this
        // cast throw.
        _linkedObjects.AddRange(((JointNode)node)._linkedObjects);
    }

    #region IJointNode

    public IEnumerable<ProductInstanceId> LinkedObjects => _linkedObjects;
    public int LinkedObjectCount => _linkedObjects.Count;

    #endregion
}
