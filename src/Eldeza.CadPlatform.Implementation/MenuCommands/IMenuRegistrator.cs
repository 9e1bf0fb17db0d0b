/*
 * Registers context menus with an EditorUIContextMenuManager using CadRegistrationData, and
 * deregisters them through the manager alone, without that data.
 */
using Prisarix.CadInterop.EditorContextMenu;
using Eldeza.CadPlatform.Implementation.CadObjectInheritors;

namespace Eldeza.CadPlatform.Implementation.MenuCommands;

internal interface IMenuRegistrator
{
    void RegisterMenus(EditorUIContextMenuManager menuManager, CadRegistrationData registrationData);

    void DeregisterMenus(EditorUIContextMenuManager menuManager);
}
