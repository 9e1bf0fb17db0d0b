namespace Eldeza.Editor.Basic.Reactors.Erasing;

/// <summary>
/// An erase handler as the erase command looks it up: by the type of the erase event args it handles.
/// </summary>
internal interface IObjectEraseEventHandler
{
	/// <summary>
	/// The type of the erase event args this handler handles; one handler per type.
	/// </summary>
	Type EventArgsType { get; }
}
