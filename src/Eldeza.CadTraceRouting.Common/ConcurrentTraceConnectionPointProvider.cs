/*
 * Answers connection-point queries for a trace by wrapping the trace id, target position and
 * optional alternative position in a GetTraceConnectionPointParametersCommand. It runs that
 * command through the concurrent repository commands client and awaits the result with
 * ContinueOnCadThread. An absent output is turned into null, so an empty result is not an error
 * here.
 */
using Eldeza.CadPlatform.Tasks;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Pipe.Events;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadTraceRouting.Common
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]  
    internal sealed class ConcurrentTraceConnectionPointProvider : IConcurrentTraceConnectionPointProvider 
    {
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;

        public ConcurrentTraceConnectionPointProvider(
            IConcurrentRepositoryCommandsClient commandsClient)
        {
            // The client is the only dependency and is checked once here, so the method below
            // never has to test it for null.
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

            _commandsClient = commandsClient;
        }

        public async CadTask<TraceConnectionPointParameters?> TryGetTraceConnectionPointAsync(
            ProductInstanceId traceId,
            Position3D targetPosition,
            Position3D? alternativeTargetPosition)
        {
            var command = new GetTraceConnectionPointParametersCommand(
                traceId,
                targetPosition,
                alternativeTargetPosition);

            var commandOutput = await _commandsClient.ExecuteCommandAsync(command).ContinueOnCadThread();
            // TryGetOutput returning false maps to null instead of throwing, so every caller must
            // handle a null result.
            return commandOutput.TryGetOutput(out var output) ? output : null;
        }
    }
}
