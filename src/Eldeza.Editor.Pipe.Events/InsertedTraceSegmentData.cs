/*
 * Output of InsertNextTraceSegmentCommand; it wraps the connection point of the inserted segment,
 * which the constructor requires to be non-null.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Pipe.Events;

public sealed class InsertedTraceSegmentData
{
    public InsertedTraceSegmentData(TraceConnectionPointParameters insertedTraceConnection)
    {
        Guard.ThrowIf.Argument.IsNull(insertedTraceConnection, nameof(insertedTraceConnection));

        InsertedTraceConnection = insertedTraceConnection;
    }

    public TraceConnectionPointParameters InsertedTraceConnection { get; }
}
