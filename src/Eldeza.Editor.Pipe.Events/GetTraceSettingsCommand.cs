/*
 * Repository command asking for the TraceSettings, a system-and-construction pair plus a segment
 * id, of the trace instance given by TraceInstanceId.
 */
using Eldeza.RepositoryCommands.Base;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Pipe.Events;

public sealed class GetTraceSettingsCommand : IRepositoryCommand<TraceSettings>
{
    public GetTraceSettingsCommand(ProductInstanceId traceInstanceId)
    {
        TraceInstanceId = traceInstanceId;
    }

    public ProductInstanceId TraceInstanceId { get; }

    public string Name => Resources.Strings.GetTraceSettingsCommand;
}
