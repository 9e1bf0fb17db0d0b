/*
 * Builds one ConcurrentCadDbObjectInheritorsProvider from every type marked
 * CadDbObjectInheritorAttribute and registers that single instance under the application lifetime
 * tag. Each type is checked against CadDbObjectBase. The list is fixed as a constant list when
 * registration runs, so the provider's set of object types is decided at that point.
 */
using Eldeza.CadPlatform.CadObjectInheritors.Attributes;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Collections.Generic;

namespace Eldeza.CadPlatform.Implementation.CadObjectInheritors
{
    [CustomRegistrator]
    internal sealed class
        CadDbObjectInheritorsProviderRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
    {
        public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(
            IEldezaTypesProvider typesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

            // This is an instance registration rather than a type registration, so the container
            // is given this one prebuilt provider.
            var registration = new InstanceRegistration<IApplicationLifetimeTag>(
                new ConcurrentCadDbObjectInheritorsProvider(
                    typesProvider.TypesWithAttribute<CadDbObjectInheritorAttribute>()
                        .ThrowIfNotAssignableTo<CadDbObjectBase>()
                    .ToConstantList()));

            return new[] { registration };
        }
    }
}
