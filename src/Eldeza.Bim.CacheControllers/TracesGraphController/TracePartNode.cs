/*
 * Represents a piece of a trace that has no product instance of its own. It links no objects, so
 * it reports a count of zero and TryGetId fails. Its axis ends are taken from the translation part
 * of each end's connection matrix rather than stored separately.
 */
namespace Eldeza.Bim.CacheControllers.TracesGraphController;

using Eldeza.AssociativityObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;
using System.Linq;

internal sealed class TracePartNode : ITraceNode
{
    public IEnumerable<ProductInstanceId> LinkedObjects => Enumerable.Empty<ProductInstanceId>();

    public int LinkedObjectCount => 0;

    public ConnectionPointParameters BeginTrace { get; }

    public ConnectionPointParameters EndTrace { get; }

    /// <summary>
    /// The axis end is the translation of the begin connection's matrix, so it always matches that
    /// connection point's position.
    /// </summary>
    public Position3D BeginAxis => BeginTrace.Matrix.Translation;

    public Position3D EndAxis => EndTrace.Matrix.Translation;

    public bool TryGetId(out ProductInstanceId id)
    {
        id = default;

        return false;
    }

    internal TracePartNode(in ConnectionPointParameters beginTrace, in ConnectionPointParameters endTrace)
    {
        // Default-valued connection points are rejected because both axis ends are read from their
        // matrices.
        Guard.ThrowIf.Argument.IsStructNotInitialized(beginTrace.IsInitialized, nameof(beginTrace));
        Guard.ThrowIf.Argument.IsStructNotInitialized(endTrace.IsInitialized, nameof(endTrace));

        BeginTrace = beginTrace;
        EndTrace = endTrace;
    }
}
