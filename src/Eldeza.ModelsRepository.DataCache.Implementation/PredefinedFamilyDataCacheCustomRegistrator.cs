/*
 * Produces project-scope singleton registrations for the caches of predefined families. It takes
 * each type marked with PredefinedFamilyAttribute, passed through
 * ThrowIfNotAssignableTo<IPredefinedFamilyFacade>. For each one it registers
 * ConcurrentFamilyFacadeCache closed over that type. When the type also implements IDrawable, it
 * adds a drawable-data cache as well.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

[CustomRegistrator]
internal sealed class PredefinedFamilyDataCacheCustomRegistrator
    : ICustomRegistrator<IProjectLifetimeTag>
{
    public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(
        IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);
        List<SingletonRegistration<IProjectLifetimeTag>> registrations = new();
        foreach (Type facadeType in typesProvider
                    .TypesWithAttribute<PredefinedFamilyAttribute>()
                    .ThrowIfNotAssignableTo<IPredefinedFamilyFacade>())
        {
            SingletonRegistration<IProjectLifetimeTag> registration =
                new(typeof(ConcurrentFamilyFacadeCache<>)
                       .MakeGenericType(facadeType)
                  , true
                );
            registrations.Add(registration);
            // Example: a drawable facade type F yields two registrations,
            // ConcurrentFamilyFacadeCache<F> and
            // ConcurrentDrawableFamilyDataDefinedByFacadeCache<IDrawableFamilyDataDefinedByFacade<F>>.
            // A non-drawable F yields only the first.
            if (typeof(IDrawable).IsAssignableFrom(facadeType))
            {
                SingletonRegistration<IProjectLifetimeTag> drawableRegistration =
                    new(typeof(ConcurrentDrawableFamilyDataDefinedByFacadeCache<>)
                           .MakeGenericType(
                                typeof(IDrawableFamilyDataDefinedByFacade<>).MakeGenericType(facadeType))
                      , true
                    );
                registrations.Add(drawableRegistration);
            }
        }

        return registrations;
    }
}
