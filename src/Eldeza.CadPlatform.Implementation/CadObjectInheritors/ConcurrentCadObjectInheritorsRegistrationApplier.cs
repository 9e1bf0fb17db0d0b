/*
 * Ties custom object registration to the application lifetime. On initialization it takes the
 * inheritor register, the context menu manager and the osnap manager from the extended CAD
 * environment and passes them to the inheritors registrator. On deinitialization it passes the
 * same two managers back for teardown. The plain CadEnvironment argument is not used.
 */
using Eldeza.CadPlatform.ApplicationLifetimeReactors;
using Prisarix.CadInterop.CustomOsnapMode;
using Prisarix.CadInterop.EditorContextMenu;

namespace Eldeza.CadPlatform.Implementation.CadObjectInheritors
{
    [ApplicationLifetimeReactor]
    internal sealed class
        ConcurrentCadObjectInheritorsRegistrationApplier : IConcurrentApplicationLifetimeReactor
    {
        private readonly ICadObjectInheritorsRegistrator _cadObjectInheritorsRegistrator;

        public ConcurrentCadObjectInheritorsRegistrationApplier(
            ICadObjectInheritorsRegistrator cadObjectInheritorsRegistrator)
        {
            Guard.ThrowIf.Argument.IsNull(cadObjectInheritorsRegistrator, nameof(cadObjectInheritorsRegistrator));

            _cadObjectInheritorsRegistrator = cadObjectInheritorsRegistrator;
        }

        /// <summary>
        /// The ApplicationLifetimeReactor attribute makes ApplicationLifetimeReactorRegistrator
        /// pick this class up as a singleton.
        /// </summary>
        public void OnInitialize(
            CadEnvironment environment,
            ExtendedCadEnvironment extendedCadEnvironment)
        {
            var cadDbObjectInheritorRegister = extendedCadEnvironment
                .CadDbObjectInheritorRegister;
            EditorUIContextMenuManager menuManager = extendedCadEnvironment.EditorUIContextMenuManager;
            CustomOsnapManager osnapManager = extendedCadEnvironment.CustomOsnapManager;

            _cadObjectInheritorsRegistrator.RegisterInheritors(cadDbObjectInheritorRegister, menuManager, osnapManager);
        }

        /// <summary>
        /// The register is not passed here, so only menus and osnap modes are removed and the
        /// object types stay registered.
        /// </summary>
        public void OnDeinitialize(ExtendedCadEnvironment extendedCadEnvironment)
        {
            EditorUIContextMenuManager menuManager = extendedCadEnvironment.EditorUIContextMenuManager;
            CustomOsnapManager osnapManager = extendedCadEnvironment.CustomOsnapManager;

            _cadObjectInheritorsRegistrator.DeregisterInheritors(menuManager, osnapManager);
        }
    }
}
