/*
 * Supplies application-lifetime DI registrations. It collects every type carrying
 * AggregatingTypeDefinitionGeneratorAttribute from the types provider, passes them through
 * ThrowIfNotAssignableTo for IAggregatingTypeDefinitionGenerator, and registers each as a
 * per-request registration.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Custom DI-registrator that dynamically registers types marked with <see cref="AggregatingTypeDefinitionGeneratorAttribute"/>
/// </summary>
[CustomRegistrator]
internal sealed class SingleTypeDefinitionGeneratorRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
    /// <inheritdoc />
    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        // The list is materialized here, so the type scan runs once per GetRegistrations call.
        return typesProvider
            .TypesWithAttribute<AggregatingTypeDefinitionGeneratorAttribute>()
            .ThrowIfNotAssignableTo<IAggregatingTypeDefinitionGenerator>()
            .Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type))
            .ToList();
    }
}
