/*
 * Base for per-type erase handlers: subclasses process a batch of one argument type, and
 * EventArgsType reports that type for lookup.
 */
using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Editor.Basic.Reactors.Erasing;

internal abstract class ObjectEraseEventHandler<T> : IObjectEraseEventHandler<T>
	where T : EraseEventArgs
{
	public abstract void Handle(
		IEnumerable<T> eraseEventArgs,
		RepositoryWriteAccess writeAccess,
		HashSet<EraseError> eraseErrors);

	public Type EventArgsType => typeof(T);
}
