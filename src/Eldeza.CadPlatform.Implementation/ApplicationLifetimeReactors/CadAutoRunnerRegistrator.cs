/*
 * Finds every type marked with CadAutoRunnerAttribute, checks it against ICadAutoRunner through
 * ThrowIfNotAssignableTo, and registers it under the application lifetime tag. Unlike the lifetime
 * reactors, which are singletons, these are per-request registrations. ToList builds the result
 * eagerly, so the scan runs once for each GetRegistrations call.
 */
using Eldeza.CadPlatform.ApplicationLifetimeReactors;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using System.Collections.Generic;
using System.Linq;
using Eldeza.CadPlatform.AutoRun;

namespace Eldeza.CadPlatform.Implementation.ApplicationLifetimeReactors
{
    [CustomRegistrator]
    internal sealed class CadAutoRunnerRegistrator
        : ICustomRegistrator<IApplicationLifetimeTag>
    {
        public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(
            IEldezaTypesProvider typesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

            return typesProvider
                .TypesWithAttribute<CadAutoRunnerAttribute>()
                .ThrowIfNotAssignableTo<ICadAutoRunner>()
                .Select(
                    type => new PerRequestRegistration<IApplicationLifetimeTag>(type))
                .ToList();
        }
    }
}
