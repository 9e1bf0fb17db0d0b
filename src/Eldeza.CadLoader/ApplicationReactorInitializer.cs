/*
 * Runs the initialize step of every application lifetime reactor entirely inside the constructor,
 * so building the object is the whole job. Both environments are derived once from the provider's
 * CAD environment, and the same pair goes to each reactor in list order on the calling thread.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.ApplicationLifetimeReactors;
using System.Collections.Generic;

namespace Eldeza.CadLoader
{
    /// <summary>
    /// The initializer for application reactors.
    /// </summary>
    public sealed class ApplicationReactorInitializer
    {
        public ApplicationReactorInitializer(IDllMainCadEnvironmentProvider cadEnvironmentProvider, IConcurrentExtendedCadEnvironmentFactory extendedCadEnvironmentFactory, IConcurrentCadEnvironmentFactory cadEnvironmentFactory, IReadOnlyList<IConcurrentApplicationLifetimeReactor> reactors)
        {
            Guard.ThrowIf.Argument.IsNull(cadEnvironmentProvider, nameof(cadEnvironmentProvider));
            Guard.ThrowIf.Argument.IsNull(cadEnvironmentFactory, nameof(cadEnvironmentFactory));
            Guard.ThrowIf.Argument.IsNull(extendedCadEnvironmentFactory, nameof(extendedCadEnvironmentFactory));
            Guard.ThrowIf.Argument.IsNull(reactors, nameof(reactors));

            var cadEnvironment = cadEnvironmentProvider.CadEnvironment;

            var extendedCadEnvironment = extendedCadEnvironmentFactory.Create(cadEnvironment);
            var eldezaCadEnvironment = cadEnvironmentFactory.Create(cadEnvironment);

            // run all reactors sync
            foreach (var reactor in reactors)
            {
                // Each reactor gets the plain environment first and the extended one second. A
                // reactor that throws ends the loop, and the reactors after it are skipped.
                reactor.OnInitialize(eldezaCadEnvironment, extendedCadEnvironment);
            }
        }
    }
}
