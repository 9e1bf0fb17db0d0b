/*
 * Holds a trace instance together with the connection descriptions gathered for it.
 * TraceNode.TryCreate reads both to choose the trace's axis connection points.
 */
namespace Eldeza.Bim.CacheControllers.TracesGraphController;

using Eldeza.Bim.Descriptions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.Collections.Generic;

internal sealed class TraceWithConnections
{
    internal TraceWithConnections(IInstanceDescriptionWithAxis instance)
    {
        Guard.ThrowIf.Argument.IsNull(instance);

        Instance = instance;
    }

    internal IInstanceDescriptionWithAxis Instance { get; }

    /// <summary>
    /// Readers get the list typed as ReadOnlyList; new entries go in only through
    /// AddInnerConnection.
    /// </summary>
    internal ReadOnlyList<IGlobalInstanceWithConnectionDescription> InnerConnections => (ReadOnlyList<IGlobalInstanceWithConnectionDescription>)_innerConnections;

    private readonly List<IGlobalInstanceWithConnectionDescription> _innerConnections = new();

    internal ProductInstanceId Id => Instance.Id;

    /// <summary>
    /// Connections are kept in the order they are added; duplicates are not filtered.
    /// </summary>
    internal void AddInnerConnection(IGlobalInstanceWithConnectionDescription connection)
    {
        Guard.ThrowIf.Argument.IsNull(connection);

        _innerConnections.Add(connection);
    }
}
