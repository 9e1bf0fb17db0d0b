/*
 * Answers a connection-point query for a trace by opening one repository read connection and
 * passing the trace id and target position to the provider, with a second lookup at an optional
 * alternative position.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Pipe.Events;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.RouteTrace;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Pipe.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetTraceConnectionPointParametersCommandHandler:
	IConcurrentRepositoryCommandHandler<TraceConnectionPointParameters, GetTraceConnectionPointParametersCommand>
{
	private readonly IConcurrentRepository _repository;
	private readonly IConcurrentTraceConnectionPointParametersProvider  _traceConnectionPointParametersProvider;

	public ConcurrentGetTraceConnectionPointParametersCommandHandler(
		IConcurrentRepository repository, 
		IConcurrentTraceConnectionPointParametersProvider traceConnectionPointParametersProvider)
	{
		// Null dependencies fail here at construction, not later when a command is handled.
		ThrowIf.Argument.IsNull(repository, nameof(repository));
		ThrowIf.Argument.IsNull(traceConnectionPointParametersProvider, nameof(traceConnectionPointParametersProvider));
		_repository = repository;
		_traceConnectionPointParametersProvider = traceConnectionPointParametersProvider;
	}

	/// <summary>
	/// Returns false only when every lookup that was tried fails.
	/// </summary>
	public bool TryHandle(GetTraceConnectionPointParametersCommand input,
		[MaybeNullWhen(returnValue: false)] out TraceConnectionPointParameters output)
	{
		// A null command throws instead of returning false.
		ThrowIf.Argument.IsNull(input, nameof(input));
		// Assigned first so that output is set even if the provider call throws.
		output = null;
		// Both lookups share this one connection, which is disposed when the method returns.
		using var readConnection = _repository.ReadConnection();
		// The alternative position is tried only after the primary one fails and only when it is
		// set; the output is the one the last lookup tried gave.
		return _traceConnectionPointParametersProvider.TryGetConnectionPointForProductInstance(readConnection, input.TraceId, input.TargetPosition, out output) ||
		       input.AlternativeTargetPosition.HasValue && _traceConnectionPointParametersProvider.TryGetConnectionPointForProductInstance(readConnection, input.TraceId, input.AlternativeTargetPosition.Value, out output);
	}
}
