/*
 * Finds every type marked with AxisFamilyGripProviderAttribute, passes the set through
 * ThrowIfNotAssignableTo against IAxisFamilyGripProvider, and turns each type into a per-request
 * registration under the project lifetime tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Graph;
using Prisarix.Common.Guard;

#pragma warning disable CS0618 // Type or member is obsolete

namespace Eldeza.ModelsRepository.Graph.Adjusting
{
    [CustomRegistrator]
    sealed class AxisFamilyGripProviderRegistrator : ICustomRegistrator<IProjectLifetimeTag>
    {
        public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider);

            // The result has one registration per marked type, so an empty list means no class
            // carries the attribute.
            return typesProvider.TypesWithAttribute<AxisFamilyGripProviderAttribute>().ThrowIfNotAssignableTo<
                IAxisFamilyGripProvider>()
                .Select(type => new PerRequestRegistration<IProjectLifetimeTag>(type)).ToList();
        }
    }
}

#pragma warning restore CS0618 // Type or member is obsolete
