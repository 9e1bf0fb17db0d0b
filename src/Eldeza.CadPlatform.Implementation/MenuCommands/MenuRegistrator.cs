/*
 * Registers platform context menus with the CAD editor's menu manager and later removes them. For
 * every registered entity, the entity's menu handler types are matched against the menus the
 * container supplies. Each match is wrapped by the factory into an interop menu bound to the
 * application lifetime, and the descriptor the manager returns is kept. Deregistration walks the
 * kept descriptors, so it has to run on the same instance that did the registering.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.EditorContextMenu;
using Eldeza.CadPlatform.MenuCommands;
using Eldeza.CadPlatform.Implementation.CadObjectInheritors;
using Prisarix.CadInterop;

namespace Eldeza.CadPlatform.Implementation.MenuCommands;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class MenuRegistrator : IMenuRegistrator
{
    private readonly IReadOnlyCollection<Eldeza.CadPlatform.MenuCommands.IEditorUIContextMenu> _menus;
    private readonly ILifetime _lifetime;
    private readonly IFactory<Eldeza.CadPlatform.MenuCommands.IEditorUIContextMenu, Prisarix.CadInterop.EditorContextMenu.IEditorUIContextMenu> _cadEditorUIContextMenuFactory;

    /// <summary>
    /// Holds the descriptors returned by AddMenu, in registration order; it is the only record of
    /// what DeregisterMenus must remove.
    /// </summary>
    private readonly List<MenuDescriptor> _menuDescriptors = new List<MenuDescriptor>();

    public MenuRegistrator(IReadOnlyCollection<Eldeza.CadPlatform.MenuCommands.IEditorUIContextMenu> menus, 
        ILifetime lifetime,
        IFactory<Eldeza.CadPlatform.MenuCommands.IEditorUIContextMenu, Prisarix.CadInterop.EditorContextMenu.IEditorUIContextMenu> cadEditorUIContextMenuFactory)
    {
        Guard.ThrowIf.Argument.IsNull(menus, "menus");
        Guard.ThrowIf.Argument.IsNull(lifetime, "lifetime");
        Guard.ThrowIf.Argument.IsNull(cadEditorUIContextMenuFactory, "cadEditorUIContextMenuFactory");

        _menus = menus;
        _lifetime = lifetime;
        _cadEditorUIContextMenuFactory = cadEditorUIContextMenuFactory;
    }

    public void RegisterMenus(EditorUIContextMenuManager menuManager, CadRegistrationData registrationData)
    {
        Guard.ThrowIf.Argument.IsNull(registrationData, "registrationData");

        foreach (var pair in registrationData.RegisteredEntities)
        {
            var rootRegistration = pair.Value;

            var menu = rootRegistration.MenuHandlers;

            RegisterTypeMenus(menu, rootRegistration.Descriptor, menuManager);
        }
    }

    /// <summary>
    /// Each handler type picks the first supplied menu that is an instance of it. A base type or
    /// interface therefore matches any implementing menu, and collection order decides between
    /// several candidates. A type listed under two entities is added twice, with two descriptors.
    /// </summary>
    private void RegisterTypeMenus(IReadOnlyList<Type> targetMenus, CadObjectDescriptor descriptor,
        EditorUIContextMenuManager menuManager)
    {
        foreach (var menuType in targetMenus)
        {
            var menu = _menus.FirstOrDefault(m => menuType.IsInstanceOfType(m));

            // A handler type with no matching instance stops registration here. Descriptors from
            // earlier iterations stay in the list, so DeregisterMenus still removes them.
            Guard.ThrowIf.Variable.IsNull(menu, menuType.FullName + " is not registered");

            var registeredMenu = _cadEditorUIContextMenuFactory.Create(_lifetime, menu);

            var menuDescriptor = menuManager.AddMenu(descriptor, registeredMenu);

            _menuDescriptors.Add(menuDescriptor);
        }
    }

    public void DeregisterMenus(EditorUIContextMenuManager menuManager)
    {
        foreach (var menuDescriptor in _menuDescriptors)
        {
            menuManager.RemoveMenu(menuDescriptor);
        }

        // Clearing makes a second DeregisterMenus call do nothing and lets RegisterMenus start
        // again from an empty list.
        _menuDescriptors.Clear();
    }
}
