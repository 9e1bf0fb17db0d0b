/*
 * Coordinates the registration of custom CAD object types together with their context menus and
 * object-snap modes, and later the removal of those menus and snap modes. RegisterInheritors
 * registers the types first. It then hands the resulting registration data to the menu registrator
 * and the osnap registrator, so both depend on that step having run. Deregistration touches only
 * menus and snap modes; the object types themselves are not removed.
 */
using Eldeza.CadPlatform.Implementation.MenuCommands;
using Eldeza.CadPlatform.Implementation.Osnap;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.CustomOsnapMode;
using Prisarix.CadInterop.EditorContextMenu;
using Prisarix.CadInterop.Objects.CustomObjects;

namespace Eldeza.CadPlatform.Implementation.CadObjectInheritors
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class CadObjectInheritorsRegistrator : ICadObjectInheritorsRegistrator
    {
        private readonly ICadObjectRegistrator _objectRegistrator;
        private readonly IMenuRegistrator _menuRegistrator;
        private readonly IOsnapModeRegistrator _osnapModeRegistrator;

        public CadObjectInheritorsRegistrator(
            ICadObjectRegistrator objectRegistrator,
            IMenuRegistrator menuRegistrator,
            IOsnapModeRegistrator osnapModeRegistrator)
        {
            Guard.ThrowIf.Argument.IsNull(objectRegistrator, nameof(objectRegistrator));
            Guard.ThrowIf.Argument.IsNull(menuRegistrator, nameof(menuRegistrator));
            Guard.ThrowIf.Argument.IsNull(osnapModeRegistrator, nameof(osnapModeRegistrator));

            _objectRegistrator = objectRegistrator;
            _menuRegistrator = menuRegistrator;
            _osnapModeRegistrator = osnapModeRegistrator;
        }

        public void RegisterInheritors(
            CadDbObjectInheritorRegister cadDbObjectInheritorRegister,
            EditorUIContextMenuManager menuManager,
            CustomOsnapManager osnapManager)
        {
            // This must run first, because its result carries the descriptors that the menu and
            // osnap registrators consume.
            var registrationData = _objectRegistrator.RegisterTypes(cadDbObjectInheritorRegister);

            _menuRegistrator.RegisterMenus(menuManager, registrationData);
            _osnapModeRegistrator.RegisterOsnapModes(osnapManager, registrationData);
        }

        public void DeregisterInheritors(
            EditorUIContextMenuManager menuManager,
            CustomOsnapManager osnapManager)
        {
            // Teardown runs in the reverse of the setup order, so osnap modes are removed before
            // menus.
            _osnapModeRegistrator.DeregisterOsnapModes(osnapManager);
            _menuRegistrator.DeregisterMenus(menuManager);
        }
    }
}
