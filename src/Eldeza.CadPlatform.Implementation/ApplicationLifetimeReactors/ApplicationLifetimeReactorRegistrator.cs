/*
 * Finds every type marked with ApplicationLifetimeReactorAttribute through the supplied types
 * provider and turns each into a singleton registration under the application lifetime tag.
 * ThrowIfNotAssignableTo checks each found type against IConcurrentApplicationLifetimeReactor
 * before any registration is created. ToList builds the result right away, so the scan runs once
 * per GetRegistrations call.
 */
using Eldeza.CadPlatform.ApplicationLifetimeReactors;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using System.Collections.Generic;
using System.Linq;

namespace Eldeza.CadPlatform.Implementation.ApplicationLifetimeReactors
{
    [CustomRegistrator]
    internal sealed class ApplicationLifetimeReactorRegistrator
        : ICustomRegistrator<IApplicationLifetimeTag>
    {
        public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(
            IEldezaTypesProvider typesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

            return typesProvider
                .TypesWithAttribute<ApplicationLifetimeReactorAttribute>()
                .ThrowIfNotAssignableTo<IConcurrentApplicationLifetimeReactor>()
                .Select(
                    type => new SingletonRegistration<IApplicationLifetimeTag>(type, true))
                .ToList();
        }
    }
}
