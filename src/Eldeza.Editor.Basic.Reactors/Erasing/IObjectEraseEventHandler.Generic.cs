using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Editor.Basic.Reactors.Erasing;

/// <summary>
/// Erases the objects named by a group of erase event args of one type inside the erase command's transaction.
/// </summary>
/// <typeparam name="T">The type of the erase event args handled.</typeparam>
internal interface IObjectEraseEventHandler<in T> : IObjectEraseEventHandler
	where T : EraseEventArgs
{
	/// <summary>
	/// Erases the objects of <paramref name="eraseEventArgs"/>; an object that cannot be erased adds its error to
	/// <paramref name="eraseErrors"/> and the rest are still erased.
	/// </summary>
	void Handle(IEnumerable<T> eraseEventArgs, RepositoryWriteAccess writeAccess, HashSet<EraseError> eraseErrors);
}
