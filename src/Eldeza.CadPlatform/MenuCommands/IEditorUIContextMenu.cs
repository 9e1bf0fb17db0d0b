/*
 * Builds a context menu for the selection set and handles a chosen command by its uint index.
 */
using Prisarix.CadInterop.EditorContextMenu;

namespace Eldeza.CadPlatform.MenuCommands
{
    public interface IEditorUIContextMenu
    {
        IContextMenu GetMenuContextForActualSelectionSet(CadEnvironment cadEnvironment);

        void OnCommand(CadEnvironment cadEnvironment, uint cmdIndex);
    }
}
