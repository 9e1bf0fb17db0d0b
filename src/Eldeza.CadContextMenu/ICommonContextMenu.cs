using Eldeza.CadPlatform.MenuCommands;

namespace Eldeza.CadContextMenu;

/// <summary>
/// The editor context menu built from the registered command builders; drawing object types name
/// it to get that menu.
/// </summary>
public interface ICommonContextMenu : IEditorUIContextMenu
{
}
