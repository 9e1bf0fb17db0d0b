/*
 * Returns the joint elements grouped by their joint element product, as the joint element product
 * provider builds them from a fresh read connection. The handler adds nothing of its own beyond
 * opening and disposing that connection. It ignores the command's contents and reports success on
 * every call that does not throw.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Pipe.Events;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.RouteTrace;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Pipe.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetJointElementsCommandHandler:IConcurrentRepositoryCommandHandler<ConstantDictionary<JointElementProduct, IReadOnlyList<JointElement>>, GetJointElementsCommand>
{
	private readonly IConcurrentJointElementProductProvider _jointElementProductProvider;
	private readonly IConcurrentRepository _repository;
	
	public ConcurrentGetJointElementsCommandHandler(IConcurrentRepository repository, IConcurrentJointElementProductProvider jointElementProductProvider)
	{
		ThrowIf.Argument.IsNull(repository, nameof(repository));
		ThrowIf.Argument.IsNull(jointElementProductProvider, nameof(jointElementProductProvider));
		_repository = repository;
		_jointElementProductProvider = jointElementProductProvider;
	}

	public bool TryHandle(GetJointElementsCommand input,
		out ConstantDictionary<JointElementProduct, IReadOnlyList<JointElement>> output)
	{
		output = default!;
		using var readConnection = _repository.ReadConnection();
		// The provider works against the open connection. The using declaration disposes the
		// connection only when the method returns, after the dictionary has been built.
		output = _jointElementProductProvider.GetJointElements(readConnection);
		return true;
	}
}
