using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Editor.Basic.Reactors.Erasing;

/// <summary>
/// The erase command's dispatch of one group of erase event args to the handler of their type.
/// </summary>
internal sealed partial class ConcurrentEraseObjectsCommandHandler
{
	/// <summary>
	/// Hands the group, all of type <typeparamref name="T"/>, to the erase handler registered for that type.
	/// </summary>
	private void HandleEraseEventGroup<T>(
		IEnumerable<EraseEventArgs> eventArgsGroup,
		RepositoryWriteAccess writeAccess,
		HashSet<EraseError> eraseErrors)
		where T : EraseEventArgs
	{
		Guard.ThrowIf.Argument.IsNull(eventArgsGroup);

		var eraseEventHandler = (IObjectEraseEventHandler<T>)_eraseEventHandlersByType[typeof(T)];
		eraseEventHandler.Handle(eventArgsGroup.Cast<T>(), writeAccess, eraseErrors);
	}
}
