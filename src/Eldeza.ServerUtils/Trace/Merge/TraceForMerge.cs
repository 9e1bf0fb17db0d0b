/*
 * Immutable pairing of a trace instance with its system id. The id is copied from the insertion
 * parameters or read from the instance's ICurrentSystemSelection facade.
 */
#nullable enable
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.ServerUtils.Trace.Merge;

public sealed class TraceForMerge
{
    public TraceForMerge(InsertedTraceWithUnappliedParameters insertedTraceWithUnappliedParameters)
    {
        Guard.ThrowIf.Argument.IsNull(insertedTraceWithUnappliedParameters);

        Trace = insertedTraceWithUnappliedParameters.Trace;
        SystemId = insertedTraceWithUnappliedParameters.SystemId;
    }

    public TraceForMerge(IProductInstance trace)
    {
        Guard.ThrowIf.Argument.IsNull(trace);

        Trace = trace;
        // If the instance has no such facade, SystemId is RepositoryObjectId.Empty rather than an
        // exception being thrown.
        SystemId = Trace.TryGetPredefinedFacade<ICurrentSystemSelection>(out var currentSystemSelection)
            ? currentSystemSelection.SystemId
            : RepositoryObjectId.Empty;
    }

    public IProductInstance Trace { get; }

    public RepositoryObjectId SystemId { get; }
}
