/*
 * Runs the deinitialize step of every application lifetime reactor entirely inside the
 * constructor, so building the object is the whole job. One extended environment is made from the
 * provided CAD environment, and that same instance goes to each reactor in list order on the
 * calling thread.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.ApplicationLifetimeReactors;
using System.Collections.Generic;

namespace Eldeza.CadLoader
{
    /// <summary>
    /// The deinitializer for application reactors.
    /// </summary>
    public sealed class ApplicationReactorDeinitializer
    {
        public ApplicationReactorDeinitializer(IDllMainCadEnvironmentProvider cadEnvironmentProvider, IConcurrentExtendedCadEnvironmentFactory extendedCadEnvironmentFactory, IReadOnlyList<IConcurrentApplicationLifetimeReactor> reactors)
        {
            Guard.ThrowIf.Argument.IsNull(cadEnvironmentProvider, nameof(cadEnvironmentProvider));
            Guard.ThrowIf.Argument.IsNull(extendedCadEnvironmentFactory, nameof(extendedCadEnvironmentFactory));
            Guard.ThrowIf.Argument.IsNull(reactors, nameof(reactors));

            var extendedCadEnvironment = extendedCadEnvironmentFactory.Create(cadEnvironmentProvider.CadEnvironment);

            // run all reactors sync
            foreach (var reactor in reactors)
            {
                // A reactor that throws ends the loop, and the reactors after it are skipped.
                reactor.OnDeinitialize(extendedCadEnvironment);
            }
        }
    }
}
