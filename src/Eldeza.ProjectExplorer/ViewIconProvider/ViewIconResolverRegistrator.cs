/*
 * Builds container registrations for view icon resolvers. It finds every type carrying
 * ViewIconResolverAttribute, checks each against IViewIconResolver, and wraps each in a
 * per-request registration under the application lifetime tag.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Guard;
using System.Collections.Generic;
using System.Linq;
namespace Eldeza.ProjectExplorer.ViewIconProvider
{
    [CustomRegistrator]
    internal sealed class ViewIconResolverRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
    {
        public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
        {
            ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

            return typesProvider
                .TypesWithAttribute<ViewIconResolverAttribute>()
                .ThrowIfNotAssignableTo<IViewIconResolver>()
                .Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type))
                .ToList();
        }
    }
}
