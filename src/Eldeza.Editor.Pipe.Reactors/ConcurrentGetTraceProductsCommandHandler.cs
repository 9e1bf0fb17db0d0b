/*
 * Returns descriptions of the trace products by passing a fresh read connection to the trace
 * description provider. The handler uses nothing from the command, the connection lives only for
 * the call, and every call that does not throw reports success.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Pipe.Events;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.RouteTrace;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Pipe.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetTraceProductsCommandHandler:
	IConcurrentRepositoryCommandHandler<ConstantList<TraceProductDescription>, GetTraceProductsCommand>
{
	private readonly IConcurrentRepository _repository;
	private readonly IConcurrentTraceDescriptionProvider _traceDescriptionProvider;

	public ConcurrentGetTraceProductsCommandHandler(IConcurrentRepository repository, 
		IConcurrentTraceDescriptionProvider traceDescriptionProvider)
	{
		ThrowIf.Argument.IsNull(repository, nameof(repository));
		ThrowIf.Argument.IsNull(traceDescriptionProvider, nameof(traceDescriptionProvider));
		_repository = repository;
		_traceDescriptionProvider = traceDescriptionProvider;
	}

	public bool TryHandle(GetTraceProductsCommand input, out ConstantList<TraceProductDescription> output)
	{
		using var readConnection = _repository.ReadConnection();
		// The list is built while the connection is still open; the using declaration disposes the
		// connection at method exit.
		output = _traceDescriptionProvider.GetTraceProductDescriptions(readConnection);
		return true;
	}
}
