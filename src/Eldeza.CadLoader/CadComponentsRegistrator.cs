/*
 * Builds three container registrations that tie concurrent wrappers to objects the host supplies:
 * the CAD context executor and command-line manager from the init parameters, and the UI
 * dispatcher. Each registration is tagged for the application lifetime and marked default.
 * DllMain.Init merges this list with its logger and serializer registrations before it builds the
 * root container.
 */
using Eldeza.Container;
using Eldeza.CadPlatform.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core;
using Eldeza.Core.Implementation;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Context;
using Prisarix.CadInterop.Services;
using System.Collections.Generic;
using System.Windows.Threading;

namespace Eldeza.CadLoader
{
    internal static class CadComponentsRegistrator
    {
        internal static IReadOnlyList<IRegistration> BuildRegistrations(InitParameters initParameters, Dispatcher dispatcher)
        {
            Guard.ThrowIf.Argument.IsNull(dispatcher, nameof(dispatcher));

            var cadContextExecutorRegistration = GetCadContextExecutorRegistration(initParameters);
            var cadCommandLineManagerRegistration = GetCadCommandLineManagerRegistration(initParameters);
            var uiDispatcherManagerRegistration = GetUIDispatcherManager(dispatcher);

            // The order is executor, then command-line manager, then dispatcher manager, and Init
            // appends its own registrations after these.
            return new[]
            {
                cadContextExecutorRegistration,
                cadCommandLineManagerRegistration,
                uiDispatcherManagerRegistration
            };
        }

        private static RegistrationWithCustomDependencies<IApplicationLifetimeTag> GetCadContextExecutorRegistration(InitParameters initParameters)
        {
            // The host's executor is supplied as a custom dependency, so the container passes it
            // whenever ConcurrentCadContextExecutorImplementation asks for an ICadContextExecutor,
            // instead of resolving one.
            var cadContextExecutorDependency = new CustomDependency<ICadContextExecutor>(initParameters.DispatcherCadContextExecutor);
            return new RegistrationWithCustomDependencies<IApplicationLifetimeTag>(typeof(ConcurrentCadContextExecutorImplementation), new[] { cadContextExecutorDependency }, isDefault: true);
        }

        private static RegistrationWithCustomDependencies<IApplicationLifetimeTag> GetCadCommandLineManagerRegistration(InitParameters initParameters)
        {
            var cadCommandLineManagerDependency = new CustomDependency<ICadCommandLineManager>(initParameters.CadCommandLineManager);
            return new RegistrationWithCustomDependencies<IApplicationLifetimeTag>(typeof(ConcurrentCadCommandLineManager), new[] { cadCommandLineManagerDependency }, isDefault: true);
        }

        private static RegistrationWithCustomDependencies<IApplicationLifetimeTag> GetUIDispatcherManager(Dispatcher dispatcher)
        {
            var uiDispatcherDependency = new CustomDependency<Dispatcher>(dispatcher);
            // This follows the same pattern, with the WPF dispatcher of the thread that called
            // Init as the custom dependency.
            return new RegistrationWithCustomDependencies<IApplicationLifetimeTag>(typeof(ConcurrentUIDispatcherManager), new[] { uiDispatcherDependency }, isDefault: true);
        }
    }
}
