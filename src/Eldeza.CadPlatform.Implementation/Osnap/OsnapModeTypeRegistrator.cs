/*
 * Turns types marked with CustomOsnapModeAttribute into container registrations at application
 * lifetime. Each marked type gives two registrations. One is the mode itself, resolved per
 * request. The other is a closed ConcurrentCustomOsnapModeProvider over that mode, whose Type
 * constructor argument comes from the attribute.
 */
using System.Reflection;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadPlatform.Implementation.Osnap;

[CustomRegistrator]
internal sealed class OsnapModeTypeRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider, "typesProvider");

        var registrations = new List<IRegistration<IApplicationLifetimeTag>>();

        foreach (var osnapType in typesProvider.TypesWithAttribute<Eldeza.CadPlatform.Osnap.Attributes.CustomOsnapModeAttribute>()
            .ThrowIfNotAssignableTo<Eldeza.CadPlatform.Osnap.ICustomOsnapMode>())
        {
            var attribute = osnapType.GetCustomAttribute<Eldeza.CadPlatform.Osnap.Attributes.CustomOsnapModeAttribute>();

            // A type returned by the scan whose attribute reads back as null is skipped and adds
            // no registrations.
            if (attribute is null)
            {
                continue;
            }

            // Example: a mode type S marked with an attribute whose CadDbEntityType is E gives a
            // registration for S and one for ConcurrentCustomOsnapModeProvider<S>, built with
            // cadDbEntityType = E and the resolved S.
            var customDependency = new CustomDependency<Type>(attribute.CadDbEntityType);

            registrations.Add(new AsSelfPerRequestRegistration<IApplicationLifetimeTag>(
                osnapType));

            var osnapModeProviderType = typeof(ConcurrentCustomOsnapModeProvider<>).MakeGenericType(osnapType);

            registrations.Add(new RegistrationWithCustomDependencies<IApplicationLifetimeTag>(
                osnapModeProviderType, new[] { customDependency }, true));
        }

        return registrations;
    }

}
