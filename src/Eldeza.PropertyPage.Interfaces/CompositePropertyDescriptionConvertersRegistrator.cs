/*
 * Builds application-lifetime container registrations from every type that carries
 * CompositePropertyDescriptionConverterAttribute, registering each type per request so that a
 * converter is picked up by marking its class.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// Registers every class marked with <see cref="CompositePropertyDescriptionConverterAttribute"/> as a composite
/// property description converter of the application.
/// </summary>
[CustomRegistrator]
internal sealed class CompositePropertyDescriptionConvertersRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        // Each attributed type passes through ThrowIfNotAssignableTo before a registration is made
        // for it; when no type carries the attribute, an empty list is returned.
        return typesProvider
            .TypesWithAttribute<CompositePropertyDescriptionConverterAttribute>()
            .ThrowIfNotAssignableTo<ICompositePropertyDescriptionConverter>()
            .Select(t => new PerRequestRegistration<IApplicationLifetimeTag>(t))
            .ToList();
    }
}
