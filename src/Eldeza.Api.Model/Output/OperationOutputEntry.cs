/*
 * Pairs an output level with a payload and exposes the payload's message directly. A null text
 * message becomes an empty TextOutputPayload, while a null payload is rejected.
 */
using JetBrains.Annotations;

namespace Eldeza.Api.Model.Output;

public sealed class OperationOutputEntry
{
    public OutputLevel Level { get; }

    public OutputPayload Payload { get; }

    public string Message => Payload.Message;

    public OperationOutputEntry(OutputLevel level, OutputPayload payload)
    {
        Guard.ThrowIf.Argument.IsNull(payload);
        Level = level;
        Payload = payload;
    }

    public OperationOutputEntry(OutputLevel level, [NotNull] string message) : this(level, new TextOutputPayload(message ?? string.Empty)) {}
}
